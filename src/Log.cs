/*
 * Forwards a message to Debug.Log under the short name l.
 */
using UnityEngine;

public class Log
{
	public static void l(string message)
	{
		Debug.Log(message);
	}
}
