/*
 * Runs one job named by the first argument and prints what a player would see. Most jobs build a
 * fresh Scene, set player data or flags, and call the scripts as a player's taps would. They then
 * drive Host frames until no coroutine or tween is left, and the RunUntilIdle callbacks sample
 * state after each frame so short-lived pop-ups are caught. The since job builds no scene and only
 * calls the DailyRewards time helpers. Main returns 0 when Play handles the job, and returns 2
 * with the usage text otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the scene, applies a player's taps for one job, runs the frame loop until the
/// job is over and prints what a player would see.
/// </summary>
public static class Program
{
	/// <summary>
	/// Printed to standard error for an unknown job, for arguments that miss a case's guard, or for
	/// a number or date that fails to parse.
	/// </summary>
	private const string Usage = "usage: dotnet run --project example -- JOB ARGS\n"
		+ "  win | card WIN COLOUR... (black, red) | chests BET PICK... (0-5) | daily DAYS TAP... (DAYS 1-15, TAP 0-14)\n"
		+ "  submenu [fade] | camera W H | fps | since YYYY-MM-DDTHH:MM";

	public static int Main(string[] args)
	{
		// Out-of-range numbers and unparsable text or dates throw FormatException, and numbers
		// past int throw OverflowException; both are swallowed, so Main falls through to the usage
		// text and exit code 2.
		try
		{
			if (Play(args))
			{
				return 0;
			}
		}
		catch (Exception e) when (e is FormatException || e is OverflowException)
		{
		}
		Console.Error.WriteLine(Usage);
		return 2;
	}

	/// <summary>
	/// Parses every argument and throws FormatException for any value outside min to max; for
	/// example, chest pick 7 against the range 0-5 throws.
	/// </summary>
	private static int[] Numbers(string[] args, int min, int max) => args.Select(int.Parse).Select(n => n >= min && n <= max ? n : throw new FormatException()).ToArray();

	private static string Buttons(Scene scene)
	{
		GameController game = scene.game;
		return "paytable: " + Scene.Sprite(game.paytableButton) + ", interactable " + game.paytableButton.GetComponent<Button>().interactable
			+ "; pause: " + Scene.Sprite(game.pauseButton) + ", interactable " + game.pauseButton.GetComponent<Button>().interactable
			+ "; canPause " + GameController.canPause;
	}

	/// <summary>The player's taps, 0.1 s apart.</summary>
	private static void Tap<T>(IEnumerable<T> taps, string what, Action<T> tap)
	{
		foreach (T each in taps)
		{
			Console.WriteLine("tap " + what + each);
			tap(each);
			// With 1/60 s frames, 0.1 s is Math.Round(0.1 / (1/60)) = 6 frames between taps.
			Host.Run(0.1f);
		}
	}

	private static bool Play(string[] args)
	{
		if (args.Length == 0)
		{
			return false;
		}
		string[] rest = args.Skip(1).ToArray();
		// Each case's when guard checks the argument count and words; a job that fails its guard
		// drops through to return false.
		switch (args[0])
		{
		case "win" when rest.Length == 0:
			Scene win = Scene.Build();
			win.win.showWinGraphics();
			Host.Run(1f);
			Console.WriteLine("during the hold: isAnimationWin " + AnimationWin.isAnimationWin);
			Host.RunUntilIdle();
			Console.WriteLine("after: isAnimationWin " + AnimationWin.isAnimationWin + ", particles played " + win.win.particleSystem.GetComponent<ParticleSystem>().isPlaying
				+ ", sound played " + win.win.winSound.played + ", pop-up active " + win.win.gameObject.activeSelf);
			Console.WriteLine(Buttons(win));
			return true;
		case "card" when rest.Length >= 2 && rest.Skip(1).All(c => c == "black" || c == "red"):
			int[] pending = Numbers(rest.Take(1).ToArray(), 0, int.MaxValue);
			Scene card = Scene.Build();
			PlayerController.Data.currentWin = pending[0];
			Tap(rest.Skip(1), string.Empty, colour => card.card.showCard(colour == "black"));
			bool popUp = false, noWin = false;
			string dealt = null;
			Host.RunUntilIdle(delegate
			{
				// Sampled with |= on every frame because the pop-up and the no-win face can shrink
				// back to zero scale before the run goes idle.
				popUp |= card.win.gameObject.activeSelf && card.win.transform.localScale.x > 0f;
				noWin |= card.card.noWinSmile.localScale.x > 0f;
				// Prints the first face other than the back, card-0, once, together with
				// currentWin at that frame.
				if (dealt == null && Scene.Sprite(card.card.gameObject) != "card-0")
				{
					dealt = Scene.Sprite(card.card.gameObject);
					Console.WriteLine("card dealt: " + dealt + ", currentWin " + PlayerController.Data.currentWin);
				}
			});
			Console.WriteLine("card-win pop-up showed " + popUp + ", no-win face showed " + noWin + ", card back to " + Scene.Sprite(card.card.gameObject));
			return true;
		case "chests" when rest.Length >= 2:
			int[] bet = Numbers(rest.Take(1).ToArray(), 0, int.MaxValue);
			int[] picks = Numbers(rest.Skip(1).ToArray(), 0, 5);
			Scene chests = Scene.Build();
			PlayerController.Data.currentBet = bet[0];
			chests.game.gameBarsController.BONUS_GAME = true;
			chests.chests.showChestsWindow();
			Host.RunUntilIdle();
			Tap(picks, "chest ", chests.chests.chestSelected);
			string[] shown = new string[6];
			// Opened sprites are opened-0 to opened-4, so now[7], the digit after opened-, indexes
			// this table; for example, opened-3 gives empty.
			string[] prizes = { string.Empty, "3 free spins", "5 free spins", "empty", "coins" };
			Host.RunUntilIdle(delegate
			{
				for (int i = 0; i < 6; i++)
				{
					string now = Scene.Shown(chests.chests.chests[i]);
					// The shown[i] check makes each chest print once, on the first frame it shows
					// an opened sprite.
					if (now.StartsWith("opened") && shown[i] == null)
					{
						Console.WriteLine("chest " + i + ": " + (shown[i] = now) + " (" + prizes[now[7] - '0'] + ")");
					}
				}
			});
			Console.WriteLine("free spins " + chests.game.freeSpins + ", currentWin " + PlayerController.Data.currentWin
				+ ", BONUS_GAME " + chests.game.gameBarsController.BONUS_GAME + ", state " + GameController.gameState);
			return true;
		case "daily" when rest.Length >= 1:
			int[] days = Numbers(rest.Take(1).ToArray(), 1, 15);
			int[] taps = Numbers(rest.Skip(1).ToArray(), 0, 14);
			Scene daily = Scene.Build();
			PlayerController.Data.daysInRow = days[0];
			daily.game.gameBarsController.BONUS_GAME = true;
			daily.daily.showDailyRewardWindow();
			Host.RunUntilIdle();
			Tap(taps, "chest ", daily.daily.chestSelected);
			Host.RunUntilIdle();
			Console.WriteLine("dialog scale " + daily.daily.dialog.localScale.x);
			// The dialog is tapped only when it has grown past zero scale.
			if (daily.daily.dialog.localScale.x > 0f)
			{
				Console.WriteLine("tap dialog");
				daily.daily.OnDialogClicked();
				Host.RunUntilIdle();
			}
			for (int i = 0; i < 15; i++)
			{
				Console.WriteLine("day " + (i + 1) + ": " + Scene.Shown(daily.daily.chests[i]));
			}
			Console.WriteLine("coins " + PlayerController.Data.coins + ", dialog scale " + daily.daily.dialog.localScale.x
				+ ", window scale " + daily.daily.chestWindow.transform.localScale.x + ", state " + GameController.gameState);
			return true;
		case "submenu" when rest.Length == 0 || rest.SequenceEqual(new[] { "fade" }):
			Scene submenu = Scene.Build();
			submenu.submenu.fadeEffect = rest.Length == 1;
			Console.WriteLine("panel at " + submenu.submenu.transform.position);
			submenu.submenu.gameObject.SetActive(true);
			Host.RunUntilIdle();
			Console.WriteLine("shown at " + submenu.submenu.transform.position + ", scale " + submenu.submenu.transform.localScale);
			submenu.submenu.HidePaylines();
			Host.RunUntilIdle();
			Console.WriteLine("hidden at " + submenu.submenu.transform.position + ", active " + submenu.submenu.gameObject.activeSelf
				+ ", background active " + submenu.submenu.background.gameObject.activeSelf);
			Console.WriteLine(Buttons(submenu));
			return true;
		case "camera" when rest.Length == 2:
			// Both sizes must be 1 to 100000; Build sets Screen from them, and the viewport is
			// read after the first frame.
			int[] size = Numbers(rest, 1, 100000);
			Console.WriteLine("viewport " + Scene.Build(size[0], size[1]).camera.rect);
			return true;
		case "fps" when rest.Length == 0:
			Scene fps = Scene.Build();
			Host.Run(0.5f);
			// The key is down for exactly one frame; the 0.25 s that follows is 15 frames.
			Input.anyKey = true;
			Host.Frame();
			Input.anyKey = false;
			Host.Run(0.25f);
			Console.WriteLine("read-out after a key pressed 0.25 s ago: " + fps.fps.text);
			return true;
		case "since" when rest.Length == 1:
			// Ticks are 100 ns, so dividing by 10000 gives milliseconds since the year 1; for
			// example, 0001-01-01T00:01 gives 60000.
			long start = DateTime.ParseExact(rest[0], "yyyy-MM-dd'T'HH:mm", CultureInfo.InvariantCulture).Ticks / 10000L;
			Console.WriteLine("getDaysFrom " + DailyRewards.getDaysFrom(start) + ", getMinutesFrom " + DailyRewards.getMinutesFrom(start)
				+ ", getCurrentMinutes " + DailyRewards.getCurrentMinutes());
			return true;
		}
		return false;
	}
}
