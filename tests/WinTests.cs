/*
 * Checks the win pop-up's timing, sound and cleanup, and checks the card-doubling path that flies
 * the pop-up from the card to the centre.
 */
using UnityEngine;
using Xunit;

public class WinTests
{
	[Fact]
	public void WinPopUpHoldsThenHidesAndGivesTheButtonsBack()
	{
		Scene scene = Scene.Build();
		scene.win.showWinGraphics();
		Host.Run(1.75f);
		// At 1.75 s the pop-up shows with the win flag, particles and sound. By 1.85 s the flag is
		// down and the buttons are back, so the hold ends between those times.
		Assert.True(AnimationWin.isAnimationWin);
		Assert.Equal(Vector3.one, scene.win.transform.localScale);
		Assert.True(scene.win.particleSystem.GetComponent<ParticleSystem>().isPlaying);
		Assert.True(scene.win.winSound.played);
		Host.Run(0.1f);
		Assert.False(AnimationWin.isAnimationWin);
		Look.ButtonsBack(scene, true);
		Host.RunUntilIdle();
		Assert.False(scene.win.gameObject.activeSelf);
		// Once finished, the pop-up is inactive and its sprite is back to win-0.
		Assert.Equal("win-0", Scene.Sprite(scene.win.gameObject));
	}

	[Fact]
	public void NoWinSoundWhenSoundsAreOff()
	{
		Scene scene = Scene.Build();
		PlayerController.Data.sounds = false;
		scene.win.showWinGraphics();
		Host.RunUntilIdle();
		Assert.False(scene.win.winSound.played);
	}

	[Fact]
	public void CardWinFliesFromTheCardToTheCentreWithoutTheWinFlag()
	{
		Scene scene = Scene.Build();
		PlayerController.Data.currentWin = 10;
		scene.game.doubleWin();
		// doubleWin doubles the pending win from 10 to 20 and places the pop-up at the card.
		Assert.Equal(20, PlayerController.Data.currentWin);
		Assert.Equal(scene.card.transform.position, scene.win.transform.position);
		bool flagged = false, centred = false;
		Host.RunUntilIdle(delegate
		{
			flagged |= AnimationWin.isAnimationWin;
			centred |= scene.win.transform.position.Equals(new Vector3(0f, 0f, 0f)) && scene.win.transform.localScale.Equals(Vector3.one);
		});
		// The readings are ORed together, so flagged catches any moment the win flag was set, and
		// centred needs only one reading at the centre at full scale.
		Assert.False(flagged);
		Assert.True(centred);
		Assert.True(scene.win.winSound.played);
		Assert.False(scene.win.gameObject.activeSelf);
		Look.ButtonsBack(scene, true);
	}
}
