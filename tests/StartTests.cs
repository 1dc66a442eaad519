// The start job: from InitScene through the splash to the main menu, the fade screen covering each switch.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartReachesMainMenuThroughSplashWithFadeCoveringEachSwitch()
	{
		var loads = new List<(string scene, bool active, float alpha)>();
		Play.Start();
		Image fade = Engine.Find("Fade").GetComponent<Image>();
		// Each builder, run at the moment its scene replaces the last, records the fade screen's state then.
		foreach (string name in Engine.Builders.Keys.ToList())
		{
			System.Action build = Engine.Builders[name];
			Engine.Builders[name] = () => { loads.Add((name, fade.gameObject.activeSelf, fade.color.a)); build(); };
		}

		Assert.True(Play.Until(() => SceneManager.GetActiveScene().name == "OBTAVEL_Splash"));
		Assert.True(Play.Until(() => !fade.gameObject.activeSelf), "the fade clears over the splash");
		Assert.Equal(0f, fade.color.a);
		Assert.True(Play.Until(() => SceneManager.GetActiveScene().name == "MainMenu"));
		Assert.True(Play.Until(() => !fade.gameObject.activeSelf), "the fade clears over the menu");
		Assert.Equal(0f, fade.color.a);

		Assert.Equal(new[] { "OBTAVEL_Splash", "MainMenu" }, loads.Select(l => l.scene));
		Assert.All(loads, l => Assert.True(l.active && l.alpha == 1f, l.scene + " loaded under a fade at " + l.alpha));
		Assert.Equal(new[] { "[scene] InitScene", "[scene] OBTAVEL_Splash", "[scene] MainMenu" },
			Engine.Logs.Where(l => l.StartsWith("[scene]")));
		Assert.Contains("[sound] GameBackground", Engine.Logs);
		Assert.Contains("[sound] hp-1", Engine.Logs);
		Assert.NotNull(Engine.Find("SceneLoader")); // kept across both loads
		Assert.NotNull(Engine.Find("Play"));
	}

	// A fade slower than half the splash's time: the menu's switch waits for the splash's to end, not dropped.
	[Fact]
	public void SplashWaitsForItsSwitchToEndBeforeTheNext()
	{
		Play.Start(setup: () =>
		{
			System.Action build = Engine.Builders["InitScene"];
			Engine.Builders["InitScene"] = () => { build(); Engine.Find("SceneLoader").GetComponent<FenveFen.SceneLoader>().transition_duration = 1.5f; };
		});
		Assert.True(Play.Until(() => SceneManager.GetActiveScene().name == "MainMenu"));
	}
}
