/*
 * Checks that scene 0's background shows Splash2 after running 3, Splash3 after 2 more, and Login
 * loads after 2.5 more.
 */
using UnityEngine;
using Xunit;

public class LoadingTests
{
	[Fact]
	public void SplashCyclesItsBackgroundsThenOpensLogin ()
	{
		Play.Start (0);
		UI2DSprite bg = Play.Find ("Background").GetComponent<UI2DSprite> ();
		Play.Run (3);
		Assert.Equal ("Splash2", bg.sprite2D.name);
		Play.Run (2);
		Assert.Equal ("Splash3", bg.sprite2D.name);
		Play.Run (2.5f);
		Assert.Equal ("Login", Application.loadedLevelName);
	}
}
