/*
 * Holds the game's shared statics: the current instance, tutorial flags, the pause lock, the game
 * state and a shared Random. It also has the card and bonus methods that move coins in
 * PlayerController.Data, either into the pending win or into the balance. onHideSubmenu turns both
 * buttons to their off sprite, makes them interactable and unlocks pausing.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
	public static GameController Game;

	public static bool TUTORIAL_ON;

	public static int tutorialState;

	public static bool canPause = true;

	public static System.Random random = new System.Random();

	public static GameState gameState;

	public GameObject paytableButton;

	public GameObject pauseButton;

	public GameBarsController gameBarsController;

	public AnimationWin animationWin;

	public int freeSpins;

	private void Awake()
	{
		// Game points at the latest instance to run Awake; Scene.Build does not clear it, so it
		// holds the previous scene's instance until Load.
		Game = this;
	}

	public static void changeGameState(GameState state)
	{
		gameState = state;
	}

	public void doubleWin()
	{
		// For example, a pending win of 100 becomes 200 before the pop-up is shown.
		PlayerController.Data.currentWin *= 2;
		animationWin.gameObject.SetActive(true);
		animationWin.showWinGraphicsCard();
	}

	public void removeWinCoins()
	{
		PlayerController.Data.currentWin = 0;
	}

	public void setNumberOfFreeSpins(int number)
	{
		freeSpins = number;
	}

	/// <summary>
	/// Bonus coins join the pending win, collected once the bonus closes.
	/// </summary>
	public void chestsAddCoins(int coins)
	{
		PlayerController.Data.currentWin += coins;
	}

	public void rewardAddCoins(int coins)
	{
		PlayerController.Data.coins += coins;
	}

	public void onHideSubmenu()
	{
		paytableButton.GetComponent<AnimationScriptButton>().setOffState();
		paytableButton.GetComponent<Button>().interactable = true;
		pauseButton.GetComponent<AnimationScriptButton>().setOffState();
		pauseButton.GetComponent<Button>().interactable = true;
		canPause = true;
	}
}
