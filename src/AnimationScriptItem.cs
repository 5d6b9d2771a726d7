using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cycles its Image through the frames while on, one frame every frameTime seconds.
/// </summary>
public class AnimationScriptItem : MonoBehaviour
{
	public Sprite[] frames;

	public float frameTime = 0.1f;

	private bool playing;

	private float playTime;

	public void startAnimation()
	{
		playing = true;
		playTime = 0f;
	}

	public void stopAnimation()
	{
		playing = false;
		GetComponent<Image>().sprite = frames[0];
	}

	private void Update()
	{
		if (playing)
		{
			playTime += Time.deltaTime;
			GetComponent<Image>().sprite = frames[(int)(playTime / frameTime) % frames.Length];
		}
	}
}
