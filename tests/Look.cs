using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the engine's statics: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What a player sees, read off the scene.</summary>
public static class Look
{
	public static void ButtonsBack(Scene scene, bool back)
	{
		foreach (GameObject button in new[] { scene.game.paytableButton, scene.game.pauseButton })
		{
			Assert.Equal(button.name + (back ? "-off" : "-on"), Scene.Sprite(button));
			Assert.Equal(back, button.GetComponent<Button>().interactable);
		}
		Assert.Equal(back, GameController.canPause);
	}
}
