/*
 * Slides a panel between an off-screen resting spot and its parent's local origin with DOTween,
 * with an optional vertical squash. ShowDialog records where the panel sits when shown, and every
 * hide method later returns it to that recorded world position. OnEnable calls ShowDialog, so each
 * activation records a new resting spot.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class AnimationSubscreen : MonoBehaviour
{
	private Vector3 defaultPosition;

	public Transform background;

	public bool fadeEffect;

	public void OnEnable()
	{
		ShowDialog();
		if (background != null)
		{
			background.gameObject.SetActive(true);
			// A zero duration snaps the background to its local origin at once, undoing the
			// 1920-unit upward offset that HidePaylines leaves on it.
			background.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 0f).SetEase(Ease.Linear);
		}
	}

	/// <summary>
	/// When doNotChangeBg is true, the background stays visible and the game's submenu-hidden
	/// callback is skipped; only the panel slides away and deactivates.
	/// </summary>
	public void HidePaylines(bool doNotChangeBg = false)
	{
		if (background != null && !doNotChangeBg)
		{
			background.transform.DOLocalMove(new Vector3(0f, 1920f, 0f), 0.1f).SetEase(Ease.Linear).OnComplete(delegate
			{
				background.gameObject.SetActive(false);
			});
		}
		base.transform.DOMove(defaultPosition, 0.1f).SetLoops(1).SetEase(Ease.Linear)
			.OnComplete(delegate
			{
				if (!doNotChangeBg)
				{
					GameController.Game.onHideSubmenu();
				}
				base.gameObject.SetActive(false);
			});
	}

	public void HideDialogRightAndShow()
	{
		Vector3 position = defaultPosition;
		// Mirrors the resting spot across x = 0, so the panel exits on the right side. For
		// example, a default x of -6 gives a target x of 6.
		position.x = Math.Abs(defaultPosition.x);
		if (fadeEffect)
		{
			base.transform.DOScaleY(0.02f, 0f);
		}
		base.transform.DOMove(position, 0.2f).SetLoops(1).SetEase(Ease.Linear)
			.OnComplete(delegate
			{
				// Snapping back to defaultPosition before ShowDialog means the position ShowDialog
				// records is unchanged.
				base.gameObject.transform.GetComponent<RectTransform>().position = defaultPosition;
				ShowDialog();
			});
	}

	public void HideDialog()
	{
		if (fadeEffect)
		{
			base.transform.DOScaleY(0.02f, 0.2f).OnComplete(delegate
			{
				base.transform.DOMove(defaultPosition, 0.2f).SetLoops(1).SetEase(Ease.Linear);
			});
		}
		else
		{
			base.transform.DOMove(defaultPosition, 0.2f).SetLoops(1).SetEase(Ease.Linear);
		}
	}

	public void ShowDialog()
	{
		if (fadeEffect)
		{
			// With fadeEffect set, the panel is squashed to 2% height at once and grows back to
			// full height only after the slide ends.
			base.transform.DOScaleY(0.02f, 0f);
		}
		// Recorded before the slide starts, so it holds the off-screen position that the hide
		// methods return to.
		defaultPosition = base.transform.GetComponent<RectTransform>().position;
		base.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 0.3f).SetLoops(1).SetEase(Ease.Linear)
			.OnComplete(delegate
			{
				if (fadeEffect)
				{
					base.transform.DOScaleY(1f, 0.2f);
				}
			});
	}
}
