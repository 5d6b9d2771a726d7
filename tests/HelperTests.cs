/*
 * Checks the camera viewport on a wide screen, the frame-rate readout and the millisecond-based
 * time helpers.
 */
using System;
using UnityEngine;
using Xunit;

public class HelperTests
{
	[Fact]
	public void CameraFitsTheReelsOnAWideScreen()
	{
		// 2160x1920 has twice the design ratio: content 1080 wide, reels 820.8 wide from x 669.6.
		Rect rect = Scene.Build(2160, 1920).camera.rect;
		// Here x is 669.6 / 2160 = 0.31 and width is 820.8 / 2160 = 0.38, while y and height must
		// match exactly.
		Assert.Equal(0.31f, rect.x, 0.0001f);
		Assert.Equal(0.375f, rect.y);
		Assert.Equal(0.38f, rect.width, 0.0001f);
		Assert.Equal(0.383f, rect.height);
	}

	[Fact]
	public void FpsShowsFrameRateAndSecondsSinceInput()
	{
		Scene scene = Scene.Build();
		Host.Run(0.5f);
		Input.anyKey = true;
		Host.Frame();
		Input.anyKey = false;
		Host.Run(0.25f);
		// The readout is "rate : seconds". The seconds count from the frame with input, so only
		// the final 0.25 s shows.
		string[] parts = scene.fps.text.Split(" : ");
		Assert.Equal(60f, float.Parse(parts[0]), 0.001f);
		Assert.Equal(0.25f, float.Parse(parts[1]), 0.001f);
	}

	[Fact]
	public void TimeHelpersCountFromLocalMilliseconds()
	{
		long now = DailyRewards.CurrentTimeMillis;
		// A tick is 100 ns, so dividing by 10000 gives milliseconds, and the two readings must
		// agree within one second.
		Assert.Equal(now, DateTime.Now.Ticks / 10000L, 1000f);
		Assert.Equal(1.5f, DailyRewards.getDaysFrom(now - 36L * 3600000L), 0.001f);
		Assert.Equal(90f, DailyRewards.getMinutesFrom(now - 90L * 60000L), 0.1f);
		Assert.Equal(now / 60000L, DailyRewards.getCurrentMinutes(), 1f);
	}
}
