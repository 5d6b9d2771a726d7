/// <summary>
/// The player's data: sound setting, bet, the win pending collection, login days in a row (today
/// counts) and the coin balance.
/// </summary>
public class PlayerController
{
	public static PlayerController Data = new PlayerController();

	public bool sounds = true;

	public int currentBet;

	public int currentWin;

	public int daysInRow = 1;

	public int coins;
}
