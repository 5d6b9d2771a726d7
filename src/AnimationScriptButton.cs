/*
 * Shows offSprite on its object's Image when setOffState is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimationScriptButton : MonoBehaviour
{
	public Sprite offSprite;

	public void setOffState()
	{
		GetComponent<Image>().sprite = offSprite;
	}
}
