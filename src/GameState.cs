/// <summary>
/// The game's two states, kept in GameController.gameState and set by changeGameState.
/// </summary>
public enum GameState
{
	IDLE,
	SPINNING_FINISHED_TAKEWIN
}
