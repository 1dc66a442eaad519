// The ambulance: the patient and diseases, the tool chain dragged by the pointer, the cure, and the rank it earns.
using System.Linq;
using FenveFen;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AmbulanceTests
{
	static readonly string[] Tools = { "Scaner", "Gips", "Pincers", "Aerosol", "Stapler", "Plaster", "Iodine", "PlasterIodine", "Thermometer", "Pill", "Ice" };

	// The statics an earlier scene may leave, then the Ambulance scene as a level's end switches to it.
	static void Open(string patient, int layout, int seed = 1, bool dtp = false, System.Action prefs = null)
	{
		(AccidentChooise.accidentName, AccidentChooise.isDtp, Ambulance.layout) = (patient, dtp, layout);
		(Fractures.listSize, Splinters.listSize, Cuts.listSize, Abrasion.listSize, Injury.listSize, Cuts.isScale) = (0, 0, 0, 0, 0, false);
		(MouseDrag.isDrag, MouseDrag.isStay, MouseDrag.isBack, RangChange.isRangShow) = (false, false, false, false);
		Play.Start();
		prefs?.Invoke();
		Assert.True(Play.Until(() => Active == "MainMenu" && !SceneLoader.Instance.IsLoadingLevel()));
		Random.InitState(seed);
		SceneLoader.Instance.SwitchToScene(Scenes.Ambulance);
		Assert.True(Play.Until(() => Active == "Ambulance"));
	}

	static string Active => SceneManager.GetActiveScene().name;
	static string Patient => Engine.Find("Ambulance").GetComponent<Ambulance>().persons.Single(p => p.activeSelf).name;
	static MonoBehaviour Script(string tool) => Engine.Find(tool)?.GetComponents<MonoBehaviour>().Last();

	static void Pointer(Vector3 at, bool held)
	{
		Input.SetMouse(Camera.main.WorldToScreenPoint(at));
		Input.SetButton(held);
		Engine.Frame();
	}

	// Press on the tool at its point, the pointer to (x, y), hold, release, wait (it takes 0.6 s to go back).
	static void Drag(string tool, float x, float y, float hold, float after = 0.7f)
	{
		Pointer(Engine.Find(tool + "Point").transform.position, true);
		Pointer(new Vector3(x, y), true);
		Engine.Wait(hold);
		Pointer(new Vector3(x, y), false);
		Engine.Wait(after);
	}

	static GameObject[] Targets(string name) => Enumerable.Range(0, 3).Select(i => Engine.Find(name + i)).Where(t => t && t.activeSelf).ToArray();

	// The tool onto each shown target, the pointer (dx, dy) from it, as the tool's tip and MouseDrag's lag need.
	static void Treat(string tool, string target, float dx, float dy, float hold, float after = 0.7f)
	{
		foreach (GameObject t in Targets(target)) Drag(tool, t.transform.position.x + dx, t.transform.position.y + dy, hold, after);
	}

	static void ThermometerAndPill()
	{
		Engine.Wait(1.2f); // the panel grows
		Drag("Thermometer", -0.2f, 2.6f, 0.8f, 2.6f);
		Drag("Pill", -0.2f, 2.6f, 0.8f);
	}

	static void InOrder(params string[] lines)
	{
		int at = 0;
		foreach (string line in lines) Assert.True((at = Engine.Logs.IndexOf(line, at)) >= 0, "missing or late: " + line);
	}

	static readonly System.Type[] Diseases = { typeof(Fractures), typeof(Splinters), typeof(Cuts), typeof(Abrasion), typeof(Injury) };
	static readonly string[] FirstTool = { "Scaner", "Pincers", "Stapler", "Iodine", "Thermometer" };
	static readonly string[] Shown = { "Fracture", "Chip", "Cut", "Graze", "Bruise" };

	static bool On(int d) => ((Behaviour)Engine.Find("DiseaseManager").GetComponent(Diseases[d])).enabled;

	// Layout 1 gives all five diseases, layout 2 one or two; those left out show nothing and pass their stages at
	// once, so the first tool still there is the first of the first disease drawn, and it alone is on.
	[Theory]
	[InlineData(1, 1)]
	[InlineData(2, 1)] // fractures, splinters
	[InlineData(2, 2)] // cuts, grazes
	[InlineData(2, 4)] // bruises
	[InlineData(2, 5)] // splinters
	public void NamedPatientShowsAndLayoutsDrawTheirDiseases(int layout, int seed)
	{
		Open("DogAmbulance", layout, seed);
		Engine.Wait(0.3f); // a frame a stage
		Assert.Equal("DogAmbulance", Patient);
		Assert.True(Engine.Find("Layout" + layout).activeSelf && !Engine.Find("Layout" + (3 - layout)).activeSelf);
		int[] on = Enumerable.Range(0, 5).Where(On).ToArray();
		Assert.InRange(on.Length, layout == 1 ? 5 : 1, layout == 1 ? 5 : 2);
		Assert.All(Enumerable.Range(0, 5), d => Assert.Equal(on.Contains(d), Targets(Shown[d]).Any()));
		string first = FirstTool[on.Min()];
		int at = System.Array.IndexOf(Tools, first);
		Assert.All(Tools.Take(at), t => Assert.Null(Engine.Find(t)));
		Assert.Equal(new[] { first }, Tools.Skip(at).Where(t => Script(t).enabled));
	}

	[Fact]
	public void ToolsCountOnlyOnTheirOwnTargetAtTheirOwnStage()
	{
		Open("CatAmbulance", 1, 2); // two fractures
		Engine.Wait(3); // the fractures panel grows
		Transform chip = Targets("Chip")[0].transform, fracture = Targets("Fracture")[0].transform;
		Drag("Pincers", chip.position.x + 1.5f, chip.position.y, 0.8f); // before its stage
		Assert.Equal(-3.2f, chip.position.x, 3);
		var scaner = (Scaner)Script("Scaner");
		Drag("Scaner", 0, 3.6f, 0.3f); // on nothing
		Treat("Scaner", "Cast", 2.4f, 0, 0.3f); // on the casts' places
		Assert.Equal(0, scaner.countFracture);
		Drag("Scaner", fracture.position.x + 2.4f, fracture.position.y, 0.3f);
		Drag("Scaner", fracture.position.x + 2.4f, fracture.position.y, 0.3f); // again
		Assert.Equal(1, scaner.countFracture);
		Treat("Scaner", "Fracture", 2.4f, 0, 0.3f);
		var gips = (Gips)Script("Gips");
		Drag("Gips", 0, 3.6f, 0.8f);
		Treat("Gips", "Fracture", 1, 0, 0.8f);
		Assert.Equal(0, gips.countGips);
	}

	[Fact]
	public void FullTreatmentCuresThePatientAndReturnsToCabinet()
	{
		Open("CatAmbulance", 1, 7);
		Assert.Equal(0, Engine.Find("PanelSplinters").transform.localScale.x);
		Engine.Wait(3);
		Treat("Scaner", "Fracture", 2.4f, 0, 0.1f);
		Treat("Gips", "Cast", 1, 0, 0.7f, 1.1f);
		Engine.Wait(1);
		Treat("Pincers", "Chip", 1.5f, 0, 0.8f);
		Treat("Aerosol", "Swelling", 2, -0.6f, 5.6f);
		Engine.Wait(1);
		Treat("Stapler", "Cut", 1.05f, 0, 0.8f); // sweeps its four staples
		Treat("Plaster", "CutPlaster", 1, 0, 0.7f, 1.2f);
		Treat("Iodine", "Graze", 1.4f, -0.1f, 3.4f);
		Treat("PlasterIodine", "GrazePlaster", 1, 0, 0.7f, 1.1f);
		ThermometerAndPill();
		Treat("Ice", "Bruise", 1, 0, 5.5f, 0.8f);
		Assert.Equal(1, Engine.Find("PanelSplinters").transform.localScale.x);
		Assert.True(Play.Until(() => Active == "Cabinet"));
		InOrder("[sound] hp-13", "[sound] hp-26", "[anim] CatAmbulance: isPain = True", "[sound] cast on",
			"[anim] CatAmbulance: isAlleviation = True", "[sound] splinter out", "[particles] Spray", "[sound] staples in",
			"[sound] plaster on", "[sound] iodine plaster on", "[sound] thermometer in", "[sound] pill taken", "[sound] ice on",
			"[anim] CatAmbulance: isJoin = True", "[sound] hp-25", "[particles] WinParticles", "[sound] win", "[scene] Cabinet");
	}

	// The bar fills from its saved place to the step its saved XP gives; only a full bar saves the XP (+100),
	// which picks the rank sprite (Rang1 for 100, Rang2 for 200) and the badge the cabinet shows (one lower).
	[Theory]
	[InlineData(0, 0f, 100, 1f)]
	[InlineData(100, 1f, 100, 0.5f)]
	[InlineData(100, 0.5f, 200, 1f)]
	public void RankWindowFillsTheBarAndAFullBarSavesTheXP(int xp, float filling, int savedXp, float bar)
	{
		Open("DogAmbulance", 0, prefs: () => { PlayerPrefs.SetInt("RangXP", xp); PlayerPrefs.SetFloat("Filling", filling); });
		Transform window = Engine.Find("RangWindow").transform;
		Assert.Equal(0, window.localScale.x);
		ThermometerAndPill();
		Engine.Wait(2.5f);
		Assert.Equal(1, window.localScale.x);
		Assert.Equal(bar, Engine.Find("RangBar").GetComponent<Image>().fillAmount, 2);
		Assert.Equal(savedXp, PlayerPrefs.GetInt("RangXP"));
		Assert.Equal("Rang" + savedXp / 100, Engine.Find("RangMain").GetComponent<Image>().sprite.name);
		Assert.Equal(bar == 1, Engine.Logs.Contains("[sound] Zvezda bonus"));
		Assert.True(Play.Until(() => Active == "Cabinet"));
		Engine.Frame();
		Assert.True(Engine.Find("Rang" + (savedXp / 100 - 1)).activeSelf && !Engine.Find("Rang" + savedXp / 100).activeSelf);
	}

	[Theory]
	[InlineData(true, "Ambulance")]
	[InlineData(false, "Cabinet")]
	public void PlayAfterTheRoadAccidentTreatsThePigElseGoesToCabinet(bool dtp, string next)
	{
		Open("PumaDtpAmbulance", 0, dtp: dtp);
		ThermometerAndPill();
		Engine.Wait(1.5f);
		Engine.Find("RangChange").GetComponent<RangChange>().BtnPlay();
		Assert.True(Play.Until(() => Engine.Logs.Count(l => l.StartsWith("[scene] ")) == 5));
		Assert.Equal(next, Active);
		Assert.False(AccidentChooise.isDtp);
		if (dtp) Assert.Equal("PigAmbulance", Patient);
	}
}
