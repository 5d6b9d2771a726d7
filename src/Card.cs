/*
 * Runs a red-or-black card guessing game. showCard draws a card id from 1 to 16 and plays a flip
 * sequence; when the flip ends, the guess is scored against the id, with 1 to 8 counting as black
 * and 9 to 16 as red. A win doubles the payout through the game controller; a loss removes the win
 * coins and shows a shaking no-win graphic. The card then flips back after a delay. cardVisible
 * blocks new guesses from the first flip until the hide animation has fully finished.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Card : MonoBehaviour
{
	private System.Random random;

	private Sprite defaultCardSprite;

	private Image cardImage;

	public AudioSource flipSound;

	public AudioSource loseSound;

	public Transform noWinSmile;

	private int cardID;

	private bool cardVisible;

	private bool guessedBlack;

	[SerializeField]
	private Sprite[] cardSprite = new Sprite[17];

	private int[] blackCards = new int[2] { 1, 8 };

	private int[] redCards = new int[2] { 9, 16 };

	private void Awake()
	{
		noWinSmile.localScale = new Vector3(0f, 0f, 0f);
	}

	private void Start()
	{
		random = new System.Random();
		defaultCardSprite = cardSprite[0];
		cardImage = GetComponent<Image>();
		cardImage.sprite = defaultCardSprite;
	}

	private int getRandomCard()
	{
		// The upper bound of Next is exclusive, so this yields 1 to 16.
		return random.Next(1, 17);
	}

	public void warpCard()
	{
		// The squash hint plays only while the card is face down. DORewind sends the tween back to
		// its starting scale.
		if (!cardVisible)
		{
			base.transform.DOScale(new Vector3(0.8f, 1.2f, 1f), 0.2f).SetEase(Ease.Linear).OnComplete(delegate
			{
				base.transform.DORewind(true);
			});
		}
	}

	public void showCard(bool black)
	{
		if (cardVisible)
		{
			return;
		}
		guessedBlack = black;
		cardVisible = true;
		if (GameController.TUTORIAL_ON && GameController.tutorialState == 10)
		{
			Log.l("Tutorial guess");
			if (guessedBlack)
			{
				// During this tutorial step, the drawn card always matches the guess, so the guess
				// wins: 1 to 8 for black, 9 to 16 for red.
				cardID = random.Next(1, 9);
			}
			else
			{
				cardID = random.Next(9, 17);
			}
		}
		else
		{
			cardID = getRandomCard();
		}
		flipSound.Play();
		Sequence sequence = DOTween.Sequence();
		// The flip narrows the card to zero width while it stretches to 1.25 height, widens again
		// at 0.15 s, and narrows once more at 0.3 s. The face sprite is swapped in only at that
		// last zero-width moment.
		sequence.Insert(0f, base.transform.DOScaleX(0f, 0.15f).SetLoops(1).SetEase(Ease.Linear));
		sequence.Join(base.transform.DOScaleY(1.25f, 0.2f).SetLoops(1));
		sequence.Insert(0.15f, base.transform.DOScaleX(1.25f, 0.15f).SetLoops(1).SetEase(Ease.Linear));
		sequence.Insert(0.3f, base.transform.DOScaleX(0f, 0.15f).SetLoops(1).SetEase(Ease.Linear)
			.OnComplete(onAnimationShowComplete));
	}

	public void onAnimationShowComplete()
	{
		// For example, guessing black with card 5 wins, and guessing red with card 12 wins.
		// Guessing red with card 5 loses.
		if (guessedBlack && cardID >= 1 && cardID <= 8)
		{
			Log.l("Guessed black and WIN");
			GameController.Game.doubleWin();
			StartCoroutine("hideCardDelay");
		}
		else if (!guessedBlack && cardID > 8)
		{
			Log.l("Guessed red and WIN");
			GameController.Game.doubleWin();
			StartCoroutine("hideCardDelay");
		}
		else
		{
			noWinSmile.DOMoveY(-2f, 0.4f);
			noWinSmile.DOScale(1f, 0.4f).OnComplete(delegate
			{
				noWinSmile.DOShakePosition(0.5f, 18f);
			});
			GameController.Game.removeWinCoins();
			StartCoroutine("hideCardDelayLose");
		}
		// The face is set while the card is at zero width, so the swap is hidden by the widening
		// tween that follows.
		cardImage.sprite = cardSprite[cardID];
		base.transform.DOScaleX(1.25f, 0.2f).SetLoops(1).SetEase(Ease.Linear);
	}

	private IEnumerator hideCardDelayLose()
	{
		yield return new WaitForSeconds(0.4f);
		loseSound.Play();
		yield return new WaitForSeconds(1.1f);
		noWinSmile.DOScale(0f, 0.3f);
		// Sends the no-win graphic back down while it shrinks, reversing its entry.
		noWinSmile.DOMoveY(-3.4791667f, 0.3f);
		hideCard();
	}

	private IEnumerator hideCardDelay()
	{
		yield return new WaitForSeconds(1.5f);
		hideCard();
	}

	public void hideCard()
	{
		if (cardVisible)
		{
			base.transform.DOScaleX(0f, 0.3f).SetLoops(1).OnComplete(onAnimationHideComplete);
		}
	}

	public void onAnimationHideComplete()
	{
		cardImage.sprite = cardSprite[0];
		base.transform.DOScaleY(1f, 0.2f).SetLoops(1).SetEase(Ease.Linear);
		base.transform.DOScaleX(1f, 0.2f).SetLoops(1).SetEase(Ease.Linear)
			.OnComplete(delegate
			{
				// Cleared only after the scale-back finishes, so a new guess cannot begin
				// mid-animation.
				cardVisible = false;
			});
	}
}
