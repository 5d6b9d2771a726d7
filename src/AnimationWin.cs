/*
 * Plays a short win celebration: the object pops in with an elastic scale, fires particles,
 * optionally plays a sound, then shrinks away and deactivates itself. Both coroutines end by
 * re-enabling the paytable and pause buttons and allowing pausing again. The object starts at zero
 * scale, so each show grows from nothing.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AnimationWin : MonoBehaviour
{
	public GameObject particleSystem;

	private ParticleSystem winParticles;

	private AnimationScriptItem animationScriptItem;

	public AudioSource winSound;

	/// <summary>
	/// Static, so other code can check whether a win pop-up is running. It stays true only during
	/// the 1.8 second display, not the shrink-out.
	/// </summary>
	public static bool isAnimationWin = false;

	private void Awake()
	{
		winParticles = particleSystem.GetComponent<ParticleSystem>();
		animationScriptItem = GetComponent<AnimationScriptItem>();
	}

	private void Start()
	{
		base.transform.localScale = new Vector3(0f, 0f, 0f);
	}

	public void showWinGraphics()
	{
		// Started by name as a string, so renaming the coroutine method would stop this call from
		// finding it.
		StartCoroutine("showAndHide");
	}

	private IEnumerator showAndHide()
	{
		isAnimationWin = true;
		animationScriptItem.startAnimation();
		base.transform.DOScale(1f, 0.7f).SetEase(Ease.OutElastic);
		winParticles.Play();
		if (PlayerController.Data.sounds)
		{
			winSound.Play();
		}
		// Holds the graphic on screen for 1.8 seconds before the 0.5 second shrink begins.
		yield return new WaitForSeconds(1.8f);
		base.transform.DOScale(0f, 0.5f).SetEase(Ease.InElastic).OnComplete(delegate
		{
			animationScriptItem.stopAnimation();
			base.gameObject.SetActive(false);
		});
		// Cleared as soon as the shrink starts, so the flag is false while the scale-out tween is
		// still running.
		isAnimationWin = false;
		GameController.Game.paytableButton.GetComponent<AnimationScriptButton>().setOffState();
		GameController.Game.paytableButton.GetComponent<Button>().interactable = true;
		GameController.Game.pauseButton.GetComponent<AnimationScriptButton>().setOffState();
		GameController.Game.pauseButton.GetComponent<Button>().interactable = true;
		GameController.canPause = true;
	}

	public void showWinGraphicsCard()
	{
		StartCoroutine("showAndHideCard");
	}

	/// <summary>
	/// Card variant: the graphic starts at a fixed world position and travels to the origin over
	/// one second while growing. Its item animation starts only once the scale tween finishes.
	/// Particles and sound follow 0.2 seconds later.
	/// </summary>
	private IEnumerator showAndHideCard()
	{
		base.transform.position = new Vector3(-2.0729167f, -3.9947917f, 0f);
		// Waits one frame after the position jump so the move tween starts from the new position.
		yield return new WaitForEndOfFrame();
		base.transform.DOMove(new Vector3(0f, 0f, 0f), 1f).SetEase(Ease.Linear);
		yield return new WaitForEndOfFrame();
		base.transform.DOScale(1f, 1f).OnComplete(delegate
		{
			animationScriptItem.startAnimation();
		});
		yield return new WaitForSeconds(0.2f);
		winParticles.Play();
		if (PlayerController.Data.sounds)
		{
			winSound.Play();
		}
		yield return new WaitForSeconds(1.8f);
		// Unlike showAndHide, this variant never changes isAnimationWin.
		base.transform.DOScale(0f, 0.5f).OnComplete(delegate
		{
			animationScriptItem.stopAnimation();
			base.gameObject.SetActive(false);
		});
		GameController.Game.paytableButton.GetComponent<AnimationScriptButton>().setOffState();
		GameController.Game.paytableButton.GetComponent<Button>().interactable = true;
		GameController.Game.pauseButton.GetComponent<AnimationScriptButton>().setOffState();
		GameController.Game.pauseButton.GetComponent<Button>().interactable = true;
		GameController.canPause = true;
	}
}
