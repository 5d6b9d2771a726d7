/*
 * Drives the chest bonus round and checks what the chests reveal and what gets credited. Play
 * resets the win and free spins, raises the bonus flag, opens the window, taps the given chest
 * indices and returns each chest's revealed string. AssertCredited decodes a string of the form
 * "opened-N amount" into the expected free spins, win and game state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ChestsTests
{
	/// <summary>Opens the bonus, taps the chests 0.1 s apart and plays the round out; returns each chest as it opened.</summary>
	private static string[] Play(Scene scene, params int[] picks)
	{
		// Zeroing the win and free spins first means every value read afterwards came from this
		// round alone.
		PlayerController.Data.currentWin = 0;
		scene.game.freeSpins = 0;
		scene.game.gameBarsController.BONUS_GAME = true;
		scene.chests.showChestsWindow();
		Host.RunUntilIdle();
		Assert.Equal(1f, scene.chests.chestWindow.transform.localScale.x);
		foreach (int pick in picks)
		{
			scene.chests.chestSelected(pick);
			Host.Run(0.1f);
		}
		string[] shown = new string[6];
		Host.RunUntilIdle(delegate
		{
			for (int i = 0; i < 6; i++)
			{
				string now = Scene.Shown(scene.chests.chests[i]);
				// ??= keeps the first opened reading for each chest, so a chest that closes again
				// later still reports what it revealed.
				shown[i] ??= now.StartsWith("opened") ? now : null;
			}
		});
		return shown;
	}

	/// <summary>Only the picked chest's prize is credited, and the game goes on to collect a pending win.</summary>
	private static void AssertCredited(Scene scene, string prize)
	{
		string[] parts = prize.Split(' ');
		// Kind 1 is worth 3 free spins and kind 2 is worth 5. For example, "opened-4 600" expects
		// no free spins, a win of 600 and the take-win state, while "opened-3" expects nothing at
		// all.
		Assert.Equal(parts[0] == "opened-1" ? 3 : parts[0] == "opened-2" ? 5 : 0, scene.game.freeSpins);
		Assert.Equal(parts[0] == "opened-4" ? int.Parse(parts[1]) : 0, PlayerController.Data.currentWin);
		Assert.Equal(PlayerController.Data.currentWin > 0 ? GameState.SPINNING_FINISHED_TAKEWIN : GameState.IDLE, GameController.gameState);
	}

	[Fact]
	public void BonusCreditsThePickAndHidesTheWindow()
	{
		Scene scene = Scene.Build();
		PlayerController.Data.currentBet = 120;
		string[] shown = Play(scene, 2);
		AssertCredited(scene, shown[2]);
		Assert.False(scene.game.gameBarsController.BONUS_GAME);
		Assert.Equal(new Vector3(0f, 0f, 0f), scene.chests.chestWindow.transform.localScale);
		Assert.All(scene.chests.chests, chest => Assert.Equal("opening-0", Scene.Sprite(chest)));
	}

	[Theory]
	[InlineData(20, 100, 300, 500, 800)]
	[InlineData(50, 150, 450, 750, 1200)]
	[InlineData(120, 200, 600, 1000, 1600)]
	[InlineData(500, 400, 1200, 2000, 3200)]
	public void ChestsShowTheWholeBagWithCoinsByBet(int bet, params int[] coins)
	{
		Scene scene = Scene.Build();
		PlayerController.Data.currentBet = bet;
		string[] shown = Play(scene, 0);
		// Whichever chest is tapped, the six chests reveal one each of kinds 1 to 3 and three of
		// kind 4.
		Assert.Equal(new[] { "opened-1", "opened-2", "opened-3", "opened-4", "opened-4", "opened-4" }, shown.Select(s => s.Split(' ')[0]).OrderBy(s => s));
		int[] amounts = shown.Where(s => s.Contains(' ')).Select(s => int.Parse(s.Split(' ')[1])).ToArray();
		Assert.Equal(3, amounts.Distinct().Count());
		// The three distinct amounts must all come from the bet's row. With bet 120, each amount
		// is one of 200, 600, 1000 or 1600.
		Assert.Subset(coins.ToHashSet(), amounts.ToHashSet());
	}

	[Fact]
	public void EveryRoundHasAFullBagAndOnlyItsFirstPickCounts()
	{
		Scene scene = Scene.Build();
		bool won = false, empty = false;
		// The loop stops once both a paying pick and an empty pick have been seen, after at most
		// 30 rounds.
		for (int round = 0; round < 30 && !(won && empty); round++)
		{
			// Each round taps two chests, for example chest 5 and then chest 0 in round 5, and
			// only the first tap may be credited.
			string[] shown = Play(scene, round % 6, (round + 1) % 6);
			Assert.Equal(3, shown.Count(s => s.StartsWith("opened-4")));
			AssertCredited(scene, shown[round % 6]);
			won |= PlayerController.Data.currentWin > 0;
			empty |= PlayerController.Data.currentWin == 0;
		}
		Assert.True(won && empty);
	}
}
