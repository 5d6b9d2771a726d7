/*
 * Runs a pick-a-chest bonus window. showChestsWindow sets coin prizes by the current bet and
 * scales the window in after a delay. The first chest clicked is opened and its prize applied. All
 * other chests are then revealed one per frame without awarding anything. Once the last of them is
 * revealed, every chest closes and the window hides, returning the game to the take-win or idle
 * state. Prizes are drawn without replacement from count tables that are refilled each time the
 * window shows.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChestsController : MonoBehaviour
{
	public GameObject[] chests;

	public Sprite[] openingSprites;

	public Sprite[] openedSprites;

	public ParticleSystem winChestParticle;

	private Transform thisTransform;

	private Image[] chestImages;

	private int selectedChestID;

	/// <summary>
	/// Coin prizes in ascending order, indexed by coinId. assignCoinValues replaces the whole array
	/// by bet tier.
	/// </summary>
	private int[] COIN_VALUES = new int[4] { 100, 300, 500, 800 };

	public AudioSource openSound;

	public AudioSource winSound;

	public AudioSource loseSound;

	public GameObject chestWindow;

	public GameObject background;

	private int coinId;

	/// <summary>
	/// Accepts only one pick per window; it is set back to true in showChestsWindow.
	/// </summary>
	private bool canOpenChest = true;

	/// <summary>
	/// Counts left per prize type, indexed by win id: 1 gives 3 free spins, 2 gives 5 free spins, 3
	/// is a loss and 4 is coins. Index 0 is never drawn. The counts allow six draws: one each of
	/// types 1 to 3 and three coin chests.
	/// </summary>
	private int[] winTypeDistribution = new int[5] { 0, 1, 1, 1, 3 };

	/// <summary>
	/// One of each coin value, so no coin prize repeats within one window.
	/// </summary>
	private int[] winCoinsDistribution = new int[4] { 1, 1, 1, 1 };

	private void Awake()
	{
		thisTransform = base.transform;
		chestImages = new Image[chests.Length];
		for (int i = 0; i < chests.Length; i++)
		{
			chestImages[i] = chests[i].GetComponent<Image>();
		}
	}

	private void Start()
	{
		background.transform.localScale = new Vector3(0f, 0f, 0f);
		chestWindow.transform.localScale = new Vector3(0f, 0f, 0f);
		for (int i = 0; i < chests.Length; i++)
		{
			chestImages[i].sprite = openingSprites[0];
		}
	}

	public void showChestsWindow()
	{
		canOpenChest = true;
		assignCoinValues();
		StartCoroutine("showWindowDelayed");
	}

	private void assignCoinValues()
	{
		if (PlayerController.Data.currentBet < 50)
		{
			COIN_VALUES = new int[4] { 100, 300, 500, 800 };
		}
		else if (PlayerController.Data.currentBet >= 50 && PlayerController.Data.currentBet < 100)
		{
			COIN_VALUES = new int[4] { 150, 450, 750, 1200 };
		}
		else if (PlayerController.Data.currentBet >= 100 && PlayerController.Data.currentBet < 500)
		{
			COIN_VALUES = new int[4] { 200, 600, 1000, 1600 };
		}
		else if (PlayerController.Data.currentBet >= 500)
		{
			COIN_VALUES = new int[4] { 400, 1200, 2000, 3200 };
		}
	}

	private IEnumerator showWindowDelayed()
	{
		// The window appears 1.65 seconds after the call.
		yield return new WaitForSeconds(1.65f);
		thisTransform.position = new Vector3(0f, 0f, 0f);
		yield return new WaitForSeconds(0.05f);
		background.transform.DOScaleX(1f, 0.05f).SetEase(Ease.Linear);
		background.transform.DOScaleY(1f, 0.05f).SetEase(Ease.Linear);
		yield return new WaitForSeconds(0.05f);
		chestWindow.transform.DOScaleX(1f, 0.3f).SetEase(Ease.Linear);
		chestWindow.transform.DOScaleY(1f, 0.3f).SetEase(Ease.Linear).OnComplete(delegate
		{
			thisTransform.position = new Vector3(0f, 0f, 0f);
		});
		// The count tables are refilled here, at the end of showing, not in showChestsWindow.
		winTypeDistribution = new int[5] { 0, 1, 1, 1, 3 };
		winCoinsDistribution = new int[4] { 1, 1, 1, 1 };
	}

	public void hideChestsWindow()
	{
		GameController.Game.gameBarsController.BONUS_GAME = false;
		background.transform.DOScaleX(0f, 0.05f).SetEase(Ease.Linear);
		background.transform.DOScaleY(0f, 0.05f).SetEase(Ease.Linear);
		chestWindow.transform.DOScaleX(0f, 0.2f).SetEase(Ease.Linear);
		chestWindow.transform.DOScaleY(0f, 0.2f).SetEase(Ease.Linear).OnComplete(delegate
		{
			// Parks the controller off screen to the left until the next show moves it back to the
			// origin.
			thisTransform.position = new Vector3(-6.6667f, 0f, 0f);
			if (PlayerController.Data.currentWin > 0)
			{
				GameController.changeGameState(GameState.SPINNING_FINISHED_TAKEWIN);
			}
			else
			{
				GameController.changeGameState(GameState.IDLE);
			}
		});
	}

	/// <summary>
	/// Rerolls until it finds a slot with a nonzero count in [bottom, top), then uses it up. At
	/// least one slot in that range must be nonzero, or the loop does not end. top is exclusive, so
	/// (1, 5) draws win ids 1 to 4.
	/// </summary>
	private int getRandomWin(int[] winDistribution, int bottom, int top)
	{
		int slot = GameController.random.Next(bottom, top);
		while (winDistribution[slot] == 0)
		{
			slot = GameController.random.Next(bottom, top);
		}
		winDistribution[slot]--;
		return slot;
	}

	private IEnumerator openChest(int chestID, bool openRest)
	{
		GameController.canPause = false;
		int winId = getRandomWin(winTypeDistribution, 1, 5);
		if (!openRest && selectedChestID == chestID)
		{
			yield break;
		}
		if (openRest)
		{
			chests[selectedChestID].transform.DOScale(1.4f, 0.4f).SetEase(Ease.OutElastic).OnComplete(delegate
			{
			});
		}
		openSound.Play();
		// Shows opening frames 1 and 2 at 0.1 s steps; frame 0 is the closed chest that Start and
		// closeChest use.
		for (int i = 1; i < 3; i++)
		{
			yield return new WaitForSeconds(0.1f);
			chestImages[chestID].sprite = openingSprites[i];
		}
		yield return new WaitForSeconds(0.1f);
		// The opened sprite is picked by prize type, so openedSprites needs an entry at each index
		// from 1 to 4.
		chestImages[chestID].sprite = openedSprites[winId];
		if (winId == 4)
		{
			coinId = getRandomWin(winCoinsDistribution, 0, 4);
			chests[chestID].GetComponentInChildren<Text>().enabled = true;
			chests[chestID].GetComponentInChildren<Text>().text = COIN_VALUES[coinId] + string.Empty;
		}
		// Only the player's own pick reaches getWinById; the chests opened afterwards only display
		// what they held.
		if (openRest)
		{
			if (getWinById(winId))
			{
				winChestParticle.transform.position = chests[selectedChestID].transform.position;
				winChestParticle.Play();
			}
			yield return new WaitForSeconds(1.7f);
			// The other chests start opening 1.7 seconds after the pick, leaving time for the
			// prize effects.
			StartCoroutine("openRest", chestID);
		}
		else if (chestID == ((selectedChestID == chests.Length - 1) ? (chests.Length - 2) : (chests.Length - 1)))
		{
			yield return new WaitForSeconds(1.3f);
			closeAllChests();
			yield return new WaitForSeconds(0.5f);
			hideChestsWindow();
		}
	}

	private IEnumerator openRest(int chestID)
	{
		for (int i = 0; i < chests.Length; i++)
		{
			if (selectedChestID != i)
			{
				StartCoroutine(openChest(i, false));
			}
			// Spreads the reveals one frame apart, so the last one listed starts last.
			yield return new WaitForEndOfFrame();
		}
	}

	private IEnumerator closeChest(int chestID)
	{
		for (int i = 2; i >= 0; i--)
		{
			openSound.Play();
			yield return new WaitForSeconds(0.08f);
			// Hides the coin label as the chest shuts, so the next window starts with no leftover
			// values.
			chests[chestID].GetComponentInChildren<Text>().enabled = false;
			chestImages[chestID].sprite = openingSprites[i];
		}
	}

	private void closeAllChests()
	{
		for (int i = 0; i < chests.Length; i++)
		{
			if (i == selectedChestID)
			{
				// Returns the picked chest from its enlarged 1.4 scale.
				chests[selectedChestID].transform.DOScale(1f, 0.2f).SetEase(Ease.Linear);
			}
			StartCoroutine("closeChest", i);
		}
	}

	/// <summary>
	/// Applies the prize for a win id and reports whether it was a win, which decides if the
	/// particle burst plays. Case 4 uses the coinId set by the latest coin draw in openChest.
	/// </summary>
	private bool getWinById(int winId)
	{
		switch (winId)
		{
		case 1:
			GameController.Game.setNumberOfFreeSpins(3);
			winSound.Play();
			return true;
		case 2:
			GameController.Game.setNumberOfFreeSpins(5);
			winSound.Play();
			return true;
		case 3:
			loseSound.Play();
			return false;
		case 4:
			Log.l("Win: " + COIN_VALUES[coinId]);
			GameController.Game.chestsAddCoins(COIN_VALUES[coinId]);
			winSound.Play();
			return true;
		default:
			return false;
		}
	}

	private void openSelected(int chestID)
	{
		if (canOpenChest)
		{
			selectedChestID = chestID;
			canOpenChest = false;
			StartCoroutine(openChest(chestID, true));
		}
	}

	public void chestSelected(int i)
	{
		openSelected(i);
	}
}
