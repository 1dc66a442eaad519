// The cabinet: the doctor's intro (greeting, call, patient, run, next level) and the rank badges, reached by Play on the menu.
using System.Linq;
using System.Reflection;
using FenveFen;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CabinetTests
{
	static readonly string[] Levels = { "Corridor", "Road", "Lift" };

	// The static state of earlier visits, then Play on the menu until the cabinet is open.
	static void ToCabinet(bool firstStart, int complexity, int oldRandom = 0, int seed = 1, System.Action setup = null)
	{
		Static("isFirstStart", firstStart);
		Static("complexityNumber", complexity);
		Static("rndComplexityOld", oldRandom);
		PeppasController.isRate = false;
		Play.Start();
		setup?.Invoke();
		Assert.True(Play.Until(() => SceneManager.GetActiveScene().name == "MainMenu" && !SceneLoader.Instance.IsLoadingLevel()));
		Random.InitState(seed);
		Engine.Find("Play").GetComponent<SwitchBackToScene>().Action();
		Assert.True(Play.Until(() => SceneManager.GetActiveScene().name == "Cabinet"));
	}

	static FieldInfo Field(string name) => typeof(PeppasController).GetField(name, BindingFlags.NonPublic | BindingFlags.Static);

	static void Static(string name, object value) => Field(name).SetValue(null, value);

	// Runs until a level's load is asked (loaded, or refused when no builder has it yet); its name.
	static string NextLevel()
	{
		string asked = null;
		Assert.True(Play.Until(() => (asked = Levels.FirstOrDefault(l => Engine.Logs.Contains("[scene] " + l)
			|| Engine.Logs.Any(line => line.StartsWith("[error] Scene '" + l + "'")))) != null, 30));
		return asked;
	}

	// The lines in this order, others between them allowed.
	static void InOrder(params string[] lines)
	{
		int at = 0;
		foreach (string line in lines)
		{
			at = Engine.Logs.IndexOf(line, at);
			Assert.True(at >= 0, "missing, or out of order: " + line);
		}
	}

	[Fact]
	public void FirstVisitGreetsThenCallsPatientRunsAndGoesToCorridor()
	{
		ToCabinet(true, 0);
		Assert.Equal("Corridor", NextLevel());
		Assert.Equal(2, Ambulance.layout);
		Assert.Equal(false, Field("isFirstStart").GetValue(null)); // the greeting is once a session
		Assert.Equal(1, Field("complexityNumber").GetValue(null)); // the next visit goes on to Road
		int rnd = AccidentChooise.accidentPos / 16 + 5;
		InOrder("[scene] Cabinet", "[anim] Peppa: isTalking = True", "[sound] hp-2", "[trigger] Main Camera: Zoom",
			"[sound] hp-3", "[anim] Phone: isCall = True", "[sound] Zvonok dlinnyi", "[sound] Zvonok ppered otvetom",
			"[sound] Skrip kresla", "[anim] Phone: isCall = False", "[anim] Peppa: isCallAnswer = True",
			"[sound] Shag 1", "[sound] Shag 2", "[sound] Shag 1", "[sound] Shag 2", "[sound] Shag 1", "[sound] hp-4",
			"[sound] hp-" + rnd, "[trigger] Main Camera: Revert", "[sound] Otboi", "[anim] Peppa: isRun = True",
			"[sound] Shagi 2+zvuk");
	}

	[Fact]
	public void LaterVisitHasNoGreetingAndSecondLevelIsRoad()
	{
		ToCabinet(false, 1);
		Assert.Equal("Road", NextLevel());
		Assert.Equal(1, Ambulance.layout);
		Assert.Equal(2, Field("complexityNumber").GetValue(null));
		Assert.Contains("[sound] hp-3", Engine.Logs);
		Assert.DoesNotContain("[sound] hp-2", Engine.Logs);
	}

	// These seeds roll patients 5 to 9; each one's clip, place and name agree, and only the road accident sets isDtp:
	// the flag is not reset between visits, so the roll after the road accident must clear it.
	[Fact]
	public void EachPatientHasItsPlaceNameDtpAndClip()
	{
		string[] names = { "CatAmbulance", "PumaAmbulance", "DogAmbulance", "PumaDtpAmbulance", "RacoonAmbulance" };
		var rolled = new System.Collections.Generic.List<int>();
		foreach (int seed in new[] { 14, 1, 9, 2, 4 })
		{
			ToCabinet(false, 0, seed: seed);
			Assert.True(Play.Until(() => Engine.Logs.Contains("[trigger] Main Camera: Revert"), 25));
			int rnd = Enumerable.Range(5, 5).Single(n => Engine.Logs.Contains("[sound] hp-" + n));
			Assert.Equal((rnd - 5) * 16, AccidentChooise.accidentPos);
			Assert.Equal(names[rnd - 5], AccidentChooise.accidentName);
			Assert.Equal(rnd == 8, AccidentChooise.isDtp);
			rolled.Add(rnd);
		}
		Assert.Equal(new[] { 5, 6, 7, 8, 9 }, rolled);
	}

	// From the third level on: Road (1), Corridor (2) or Lift (3) at random, never the last one again. The same seed
	// for each last value, so one of the three rolls the last value first and must roll again.
	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	public void RandomLevelNeverRepeatsTheLastOne(int last)
	{
		ToCabinet(false, 2, last);
		string level = NextLevel();
		Assert.NotEqual(Levels[new[] { 1, 0, 2 }[last - 1]], level);
		Assert.Equal(level == "Road" ? 1 : 2, Ambulance.layout);
	}

	class RatePrompt : MonoBehaviour
	{
		void Start() { PeppasController.isRate = true; }
	}

	[Fact]
	public void IntroWaitsWhileRatingPromptIsUp()
	{
		// A rating prompt that comes up as the cabinet opens, after the doctor's Start.
		ToCabinet(true, 0, setup: () =>
		{
			System.Action build = Engine.Builders["Cabinet"];
			Engine.Builders["Cabinet"] = () => { build(); new GameObject("RatePrompt").AddComponent<RatePrompt>(); };
		});
		Engine.Wait(5);
		Assert.DoesNotContain("[sound] hp-2", Engine.Logs);
		Assert.DoesNotContain("[trigger] Main Camera: Zoom", Engine.Logs);
		PeppasController.isRate = false;
		Engine.Wait(1.1f);
		InOrder("[sound] hp-2", "[trigger] Main Camera: Zoom");
	}

	[Fact]
	public void BadgeShowsWhenSavedRankIsItsNumber()
	{
		// Unset reads 0, so only Rang_0 would show by itself; -1 hides it, and 4 under Rang_5 is not badge 5's.
		ToCabinet(false, 0, setup: () =>
		{
			PlayerPrefs.SetInt("Rang_0", -1);
			PlayerPrefs.SetInt("Rang_1", 1);
			PlayerPrefs.SetInt("Rang_3", 3);
			PlayerPrefs.SetInt("Rang_5", 4);
		});
		Assert.Equal(new[] { false, true, false, true, false, false, false, false },
			Enumerable.Range(0, 8).Select(i => Engine.Find("Rang" + i).activeSelf));
	}
}
