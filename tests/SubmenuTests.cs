/*
 * Checks that the submenu panel slides in from x 1080 to the centre, and checks its ways out.
 * HidePaylines deactivates the panel and, unless told otherwise, hides the background and gives
 * the buttons back. HideDialog returns the panel to its world start, and with fadeEffect set the
 * panel stays squashed while away until HideDialogRightAndShow brings it back.
 */
using UnityEngine;
using Xunit;

public class SubmenuTests
{
	private static readonly Vector3 start = new Vector3(1080f, 0f, 0f), centre = new Vector3(0f, 0f, 0f);

	private static Scene Show(bool fade)
	{
		Scene scene = Scene.Build();
		scene.submenu.fadeEffect = fade;
		scene.submenu.gameObject.SetActive(true);
		// The background turns on as soon as the panel is activated, before any time passes.
		Assert.True(scene.submenu.background.gameObject.activeSelf);
		Host.RunUntilIdle();
		Assert.Equal(centre, scene.submenu.transform.position);
		return scene;
	}

	[Fact]
	public void PanelSlidesInAndHidePaylinesSlidesItOut()
	{
		Scene scene = Show(false);
		scene.submenu.HidePaylines();
		Host.RunUntilIdle();
		Assert.Equal(start, scene.submenu.transform.position);
		Assert.False(scene.submenu.gameObject.activeSelf);
		Assert.False(scene.submenu.background.gameObject.activeSelf);
		Look.ButtonsBack(scene, true);
	}

	[Fact]
	public void WithDoNotChangeBgTheButtonsAndBackgroundStay()
	{
		Scene scene = Show(false);
		// Passing true keeps the background on and the buttons still disabled.
		scene.submenu.HidePaylines(true);
		Host.RunUntilIdle();
		Assert.False(scene.submenu.gameObject.activeSelf);
		Assert.True(scene.submenu.background.gameObject.activeSelf);
		Look.ButtonsBack(scene, false);
	}

	[Fact]
	public void HideDialogTakesThePanelBackToItsStartUnderAMovedParent()
	{
		Scene scene = Scene.Build();
		Transform parent = new GameObject("canvas").transform;
		parent.position = new Vector3(540f, 960f, 0f);
		scene.submenu.transform.SetParent(parent);
		scene.submenu.gameObject.SetActive(true);
		Host.RunUntilIdle();
		// Under a parent at (540, 960), the centred panel sits at the parent's position, yet
		// hiding still ends at world (1080, 0, 0).
		Assert.Equal(parent.position, scene.submenu.transform.position);
		scene.submenu.HideDialog();
		Host.RunUntilIdle();
		Assert.Equal(start, scene.submenu.transform.position);
	}

	[Fact]
	public void FadingPanelIsSquashedFirstAndHideDialogAndRightAndShowComeBack()
	{
		Scene scene = Show(true);
		Assert.Equal(Vector3.one, scene.submenu.transform.localScale);
		scene.submenu.HideDialog();
		Host.RunUntilIdle();
		Assert.Equal(start, scene.submenu.transform.position);
		// After a faded hide, the panel is squashed to 0.02 high.
		Assert.Equal(0.02f, scene.submenu.transform.localScale.y);
		scene.submenu.HideDialogRightAndShow();
		Host.Run(0.1f);
		// It is still squashed 0.1 s into the return, so full scale comes back only later in the
		// move.
		Assert.Equal(0.02f, scene.submenu.transform.localScale.y);
		Host.RunUntilIdle();
		Assert.Equal(centre, scene.submenu.transform.position);
		Assert.Equal(Vector3.one, scene.submenu.transform.localScale);
	}
}
