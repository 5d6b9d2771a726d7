/*
 * Checks the daily reward window for a given streak length. Passed days show their coins, today's
 * chest is the only one that pays, and later days are dimmed. Tapping today's chest credits its
 * coins and closes the window; on day one it first shows a dialog, and clicking the dialog closes
 * the window.
 */
using UnityEngine;
using Xunit;

public class DailyTests
{
	private static Scene Open(int days)
	{
		Scene scene = Scene.Build();
		PlayerController.Data.daysInRow = days;
		scene.daily.showDailyRewardWindow();
		Host.RunUntilIdle();
		return scene;
	}

	/// <summary>
	/// Days count from 1, so day 3 reads chest index 2.
	/// </summary>
	private static string Chest(Scene scene, int day) => Scene.Shown(scene.daily.chests[day - 1]);

	[Fact]
	public void TodaysChestCreditsItsCoinsAndTheWindowCloses()
	{
		Scene scene = Open(3);
		Assert.Equal(1f, scene.daily.chestWindow.transform.localScale.x);
		Assert.Equal("opened-4 100", Chest(scene, 1));
		Assert.Equal("opened-4 300", Chest(scene, 2));
		Assert.Equal("opening-0", Chest(scene, 3));
		// With a streak of 3, days 4 through 15 appear closed and dimmed.
		Assert.Equal("opening-0 dimmed", Chest(scene, 4));
		Assert.Equal("opening-0 dimmed", Chest(scene, 15));
		scene.daily.chestSelected(2);
		Host.RunUntilIdle();
		Assert.Equal(500, PlayerController.Data.coins);
		Assert.Equal("opened-4 500", Chest(scene, 3));
		Assert.Equal(new Vector3(0f, 0f, 0f), scene.daily.chestWindow.transform.localScale);
		Assert.Equal(GameState.IDLE, GameController.gameState);
	}

	[Fact]
	public void TapsOnOtherDaysDoNothing()
	{
		Scene scene = Open(3);
		// Only index 2 is today, so index 0 (a passed day) and index 5 (a later day) must leave
		// the coins at 0 and the window open.
		scene.daily.chestSelected(0);
		scene.daily.chestSelected(5);
		Host.RunUntilIdle();
		Assert.Equal(0, PlayerController.Data.coins);
		Assert.Equal("opening-0", Chest(scene, 3));
		Assert.Equal(1f, scene.daily.chestWindow.transform.localScale.x);
	}

	[Fact]
	public void OnDayOneTheDialogClosesTheWindow()
	{
		Scene scene = Open(1);
		scene.daily.chestSelected(0);
		Host.RunUntilIdle();
		Assert.Equal(100, PlayerController.Data.coins);
		Assert.Equal(Vector3.one, scene.daily.dialog.localScale);
		Assert.Equal(1f, scene.daily.chestWindow.transform.localScale.x);
		scene.daily.OnDialogClicked();
		Host.RunUntilIdle();
		Assert.Equal(new Vector3(0f, 0f, 0f), scene.daily.dialog.localScale);
		Assert.Equal(new Vector3(0f, 0f, 0f), scene.daily.chestWindow.transform.localScale);
		Assert.False(scene.game.gameBarsController.BONUS_GAME);
	}
}
