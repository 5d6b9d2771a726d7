/*
 * Plays the card-guessing round through a built Scene and checks its outcomes. Guess taps colours
 * 0.1 s apart, runs until idle and returns the first face dealt, while an optional callback
 * samples the pop-up and face on each frame. IsBlack sorts faces by number. UntilEveryCardIsDealt
 * repeats rounds until all 16 faces have appeared, so each assertion is met by every face. The
 * tests cover doubling or clearing the pending win, ignoring a second guess, the tutorial's forced
 * win and warpCard's wiggle on a hidden card only.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CardTests
{
	/// <summary>Taps the colours 0.1 s apart and plays the round out; returns the card dealt.</summary>
	private static string Guess(Scene scene, Action eachFrame, params bool[] black)
	{
		foreach (bool colour in black)
		{
			scene.card.showCard(colour);
			Host.Run(0.1f);
		}
		string dealt = null;
		Host.RunUntilIdle(delegate
		{
			// ??= keeps the first sprite other than the back, card-0, so later frames that turn
			// the card back do not overwrite it.
			dealt ??= Scene.Sprite(scene.card.gameObject) != "card-0" ? Scene.Sprite(scene.card.gameObject) : null;
			eachFrame?.Invoke();
		});
		return dealt;
	}

	/// <summary>
	/// Parses the number after card-; for example, card-12 gives 12 and counts as red, while faces
	/// 1 to 8 count as black.
	/// </summary>
	private static bool IsBlack(string card) => int.Parse(card.Substring(5)) <= 8;

	/// <summary>Plays rounds until every card 1-16 has been dealt, for at most 400 rounds.</summary>
	private static void UntilEveryCardIsDealt(Func<int, string> round)
	{
		HashSet<string> dealt = new HashSet<string>();
		// Capped at 400 rounds, so the assertion fails instead of looping if a face never comes.
		for (int i = 0; i < 400 && dealt.Count < 16; i++)
		{
			dealt.Add(round(i));
		}
		Assert.Equal(16, dealt.Count);
	}

	[Fact]
	public void GuessDoublesOrClearsThePendingWinAndTurnsTheCardBack()
	{
		Scene scene = Scene.Build();
		PlayerController.Data.currentWin = 100;
		string dealt = Guess(scene, null, true);
		Assert.Equal(IsBlack(dealt) ? 200 : 0, PlayerController.Data.currentWin);
		Assert.Equal("card-0", Scene.Sprite(scene.card.gameObject));
		Assert.Equal(Vector3.one, scene.card.transform.localScale);
	}

	[Fact]
	public void OnlyTheFirstGuessCountsAndEachOutcomeShowsItsFace()
	{
		Scene scene = Scene.Build();
		UntilEveryCardIsDealt(delegate
		{
			PlayerController.Data.currentWin = 100;
			// played stays true once set, so it is cleared before each round.
			scene.card.loseSound.played = false;
			bool popUp = false, face = false;
			string card = Guess(scene, delegate
			{
				popUp |= scene.win.gameObject.activeSelf && scene.win.transform.localScale.x > 0f;
				face |= scene.card.noWinSmile.localScale.x > 0f;
			}, true, false);
			bool black = IsBlack(card);
			Assert.Equal(black ? 200 : 0, PlayerController.Data.currentWin);
			Assert.Equal(black, popUp);
			Assert.Equal(!black, face);
			Assert.Equal(!black, scene.card.loseSound.played);
			Assert.Equal(new Vector3(0f, 0f, 0f), scene.card.noWinSmile.localScale);
			return card;
		});
	}

	[Fact]
	public void AtTutorialStepTenEveryGuessWins()
	{
		Scene scene = Scene.Build();
		GameController.TUTORIAL_ON = true;
		GameController.tutorialState = 10;
		UntilEveryCardIsDealt(delegate(int i)
		{
			PlayerController.Data.currentWin = 1;
			string card = Guess(scene, null, i % 2 == 0);
			Assert.Equal(2, PlayerController.Data.currentWin);
			return card;
		});
	}

	[Fact]
	public void WarpWigglesOnlyAHiddenCard()
	{
		Scene scene = Scene.Build();
		scene.card.warpCard();
		Host.Run(0.1f);
		Assert.NotEqual(Vector3.one, scene.card.transform.localScale);
		Host.RunUntilIdle();
		Assert.Equal(Vector3.one, scene.card.transform.localScale);
		scene.card.showCard(true);
		Host.Run(1f);
		// The scale a second into the flip is taken as the face-up scale that warpCard must leave
		// alone.
		Vector3 shown = scene.card.transform.localScale;
		scene.card.warpCard();
		Host.Frame();
		Assert.Equal(shown, scene.card.transform.localScale);
	}
}
