// The main menu's jobs: SceneLoader's switches and its rules while the screen is covered, the menu, its buttons, the keys.
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using FenveFen;
using PromoPlugin;
using RateMePlugin;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the real menu scenes through SceneLoader and checks the fade, the ads and rate logs, the
/// labels and the keys.
/// </summary>
public class MenuTests
{
	static string Active => SceneManager.GetActiveScene().name;

	// From InitScene through the splash to the main menu, its fade done.
	static void ToMenu()
	{
		Play.Start();
		Assert.True(Play.Until(() => Active == "MainMenu" && !SceneLoader.Instance.IsLoadingLevel()));
	}

	static void Settle() => Assert.True(Play.Until(() => !SceneLoader.Instance.IsLoadingLevel()));

	static void Switch(Scenes scene) { SceneLoader.Instance.SwitchToScene(scene); Settle(); }

	/// <summary>
	/// One frame after the press, so the press is read in that frame.
	/// </summary>
	static void Key(KeyCode key) { Input.PressKey(key); Engine.Frame(); }

	static string Label(string name) => Engine.Find(name).GetComponent<Text>().text;

	[Fact]
	public void PlaySwitchesToCabinetUnderTheFadeDroppingASwitchAskedMeanwhile()
	{
		ToMenu();
		Image fade = Engine.Find("Fade").GetComponent<Image>();
		float alphaAtLoad = -1;
		System.Action cabinet = Engine.Builders["Cabinet"];
		// The wrapped builder records the fade's alpha at the moment Cabinet is built, or 0 if the
		// fade is hidden, and then builds the scene as before.
		Engine.Builders["Cabinet"] = () => { alphaAtLoad = fade.gameObject.activeSelf ? fade.color.a : 0; cabinet(); };

		Engine.Find("Play").GetComponent<SwitchBackToScene>().Action();
		Engine.Wait(0.2f);
		Assert.True(fade.gameObject.activeSelf && fade.color.a > 0 && fade.color.a < 1, "fading out at " + fade.color.a);
		SceneLoader.Instance.SwitchToScene(Scenes.Lift);
		Settle();

		Assert.Equal("Cabinet", Active);
		Assert.Equal(1f, alphaAtLoad);
		Assert.False(fade.gameObject.activeSelf);
		Assert.Equal(0f, fade.color.a);
		// The small banner is placed before each load (no interstitial), hidden for the splash and the menu.
		Assert.Equal(new[] { "[scene] InitScene", "[ads] banner hidden", "[scene] OBTAVEL_Splash", "[ads] banner hidden",
			"[scene] MainMenu", "[ads] banner moved to Bottom_Centered", "[ads] banner shown at Bottom_Centered", "[scene] Cabinet" },
			Engine.Logs.Where(l => l.StartsWith("[scene]") || l.StartsWith("[ads]")));
	}

	[Fact]
	public void RatePromptOnEveryThirdLeaveOfAmbulanceSettingIsRateOnlyWhenItCanShow()
	{
		ToMenu();
		// Only when the game registers no Ambulance scene does a stub with just a main camera
		// stand in, and it is removed in finally.
		bool stub = !Engine.Builders.ContainsKey("Ambulance");
		if (stub) Engine.Builders["Ambulance"] = () => Build.MainCamera();
		SceneLoader.counterRate = 0;
		try
		{
			for (int round = 0; round < 2; round++)
			{
				// Round 0 lets the rate window show; round 1 does not.
				RateMeModule.Instance.isCan = round == 0;
				PeppasController.isRate = false;
				for (int leave = 1; leave <= 3; leave++)
				{
					Switch(Scenes.Ambulance);
					Switch(Scenes.MainMenu); // leaving the menu does not count
					// Prompts count up across both rounds: round 0 gives 0, 0, 1 and round 1 gives
					// 1, 1, 2. So the prompt is shown on the third leave even when isCan is false.
					Assert.Equal(round + (leave == 3 ? 1 : 0), Engine.Logs.Count(l => l == "[rate] prompt shown"));
				}
				Assert.Equal(round == 0, PeppasController.isRate);
			}
			// 3 start-up scene loads plus 2 rounds × 3 leaves × 2 switches.
			Assert.Equal(3 + 12, Engine.Logs.Count(l => l.StartsWith("[scene]")));
		}
		finally
		{
			// Runs even when an assertion failed, so isCan goes back to true and the stub is
			// removed.
			RateMeModule.Instance.isCan = true;
			if (stub) Engine.Builders.Remove("Ambulance");
		}
	}

	[Fact]
	public void MenuSettingsTogglesLayoutOnUnscaledTimeAndLabelsFollowSystemLanguage()
	{
		CultureInfo ui = CultureInfo.CurrentUICulture;
		try
		{
			CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
			Play.Start("MainMenu");
			Assert.Equal("Доктор скорой помощи", Label("Title"));
			Assert.Equal("Играть", Label("PlayLabel"));

			MainMenu menu = Engine.Find("Menu").GetComponent<MainMenu>();
			string[] panels = { "Play", "Language", "Ads", "Settings" };
			// The anchored positions of the four panels, in the order of panels.
			Vector2[] Layout() => panels.Select(p => ((RectTransform)Engine.Find(p).transform).anchoredPosition).ToArray();
			Vector2[] first = Layout();
			// With the time scale at 0 the panels still reach their targets within 1.05 s, so the
			// slide runs on unscaled time.
			Time.timeScale = 0;
			menu.BtnSettings();
			Engine.Wait(1.05f);
			Assert.Equal(new[] { new Vector2(0, -500), new Vector2(75, -200), new Vector2(-300, 50), new Vector2(0, 75) }, Layout());
			Time.timeScale = 1;
			// A second press slides the panels back to where they started.
			menu.BtnSettings();
			Engine.Wait(1.05f);
			Assert.Equal(first, Layout());

			// A label is set on each enable: another language with no column shows English; a key the sheet lacks, "####".
			GameObject title = Engine.Find("Title");
			CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
			title.SetActive(false);
			title.SetActive(true);
			Assert.Equal("Ambulance Doctor", Label("Title"));
			title.GetComponent<LanguageText>().alias = (LanguageText.AliasNames)99;
			title.SetActive(false);
			title.SetActive(true);
			Assert.Equal("####", Label("Title"));
		}
		finally { CultureInfo.CurrentUICulture = ui; }
	}

	[Fact]
	public void MoreGamesOpensPublisherPageBannerButtonsMoveItAndCheatLoadsLift()
	{
		ToMenu();
		Engine.Find("MoreGames").GetComponent<OpenPublishserAccount>().Action();
		Assert.Equal("[url] market://search?q=pub:example-publisher", Engine.Logs.Last());
		MoveBanner banner = Engine.Find("Banner").GetComponent<MoveBanner>();
		banner.MoeToTop();
		Assert.Equal(AdmobAd.AdLayout.Top_Centered, ManagerGoogle.Instance.BannerLayout);
		banner.MoeToBottom();
		Assert.Equal(AdmobAd.AdLayout.Bottom_Centered, ManagerGoogle.Instance.BannerLayout);

		Cheat cheat = Engine.Find("Cheat").GetComponent<Cheat>();
		cheat.BtnUp(); cheat.BtnDown(); cheat.BtnUp(); cheat.BtnUp(); cheat.BtnDown(); // out of order: back to the start
		// Half a second with no switch shows the out-of-order sequence did not count.
		Engine.Wait(0.5f);
		Assert.Equal("MainMenu", Active);
		cheat.BtnUp(); cheat.BtnDown(); cheat.BtnUp(); cheat.BtnDown();
		// One frame after the right Up, Down, Up, Down sequence, Lift is already the active scene.
		Engine.Frame();
		Assert.Equal("Lift", Active);
	}

	[Fact]
	public void EscapeSwitchesToItsTargetButNotDuringATransitionAndF12SavesADoubleSizeScreenshot()
	{
		ToMenu();
		Key(KeyCode.Escape); // the menu's Play button listens too
		Assert.True(Play.Until(() => Active == "Cabinet"));
		Key(KeyCode.Escape); // Cabinet's back key while it fades in: dropped
		Settle();
		Assert.Equal("Cabinet", Active);
		Key(KeyCode.Escape);
		Settle();
		// Skip(3) drops the three start-up loads, and Substring(8) strips the "[scene] " prefix.
		Assert.Equal(new[] { "Cabinet", "MainMenu" }, Engine.Logs.Where(l => l.StartsWith("[scene]")).Skip(3).Select(l => l.Substring(8)));

		Key(KeyCode.F12); // the taker outlived both loads
		string line = Engine.Logs.Last(l => l.StartsWith("[file]"));
		// The path lies between "[file] " (7 characters) and the last " (", e.g. "[file]
		// /tmp/a.png (3840x2160)" gives "/tmp/a.png".
		string path = line.Substring(7, line.LastIndexOf(" (") - 7);
		try
		{
			// finally deletes the file even if a check fails.
			Assert.True(File.Exists(path));
			Assert.Matches(new Regex(@"^Sccreenshot_\d{1,2}-\d{1,2}-\d{1,2}\.png$"), Path.GetFileName(path));
			Assert.EndsWith("(3840x2160)", line);
		}
		finally { File.Delete(path); }
	}
}
