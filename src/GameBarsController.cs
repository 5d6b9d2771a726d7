/*
 * A bare holder for the BONUS_GAME flag that bonus jobs set.
 */
using UnityEngine;

public class GameBarsController : MonoBehaviour
{
	public bool BONUS_GAME;
}
