/*
 * Loads the splash scene with a prefix no server listens on and steps 0.1 s frames, checking that
 * the splash objects show one after another, that the splash ad is logged, and that the
 * initializer scene follows only after it. The go button test also checks that the prompt hides
 * and that the initializer load holds no later load back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SplashTests : EngineTest
{
	private static SplashScene LoadSplash()
	{
		Scenes.Register(Scenes.FreePrefix());
		SceneManager.LoadScene("splash");
		Host.RunFrame(0.1f);
		return Object.FindObjectOfType<SplashScene>();
	}

	[Fact]
	public void SplashesShowInTurnThenTheAdPlaysAndTheInitializerLoads()
	{
		SplashScene scene = LoadSplash();
		GameObject first = scene.splashObjects[0], second = scene.splashObjects[1];
		Host.RunFrame(0.1f);
		Assert.True(first.activeSelf);
		Assert.False(second.activeSelf);

		RunSeconds(1.5f);
		Assert.True(second.activeSelf);
		Assert.DoesNotContain("Ad shown", log.ToString());

		// Counted from the load, 3.0 s of frames still leave the splash scene; by 3.3 s the ad is
		// logged and the initializer has loaded.
		RunSeconds(1.3f);
		Assert.Equal("splash", Host.Scene);
		RunSeconds(0.3f);
		Assert.Contains("Ad shown: splash", log.ToString());
		Assert.Equal("initializer", Host.Scene);
	}

	[Fact]
	public void GoButtonHidesThePromptAndTheInitializerLoadsOnce()
	{
		SplashScene scene = LoadSplash();
		scene.OnGoClicked();
		Assert.False(scene.UNI_PROMPT.activeSelf);
		Assert.True(scene.splashObjects[0].activeSelf);

		RunSeconds(3.5f);
		Assert.Equal("initializer", Host.Scene);
		// No second load is left held back to stall the loads after it.
		SceneManager.LoadScene("mainmenu");
		Host.RunFrame(0.1f);
		Assert.Equal("mainmenu", Host.Scene);
	}
}
