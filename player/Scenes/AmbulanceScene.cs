// Ambulance: the treatment. Ambulance with its two layouts, the six patients (the one AccidentChooise names shows)
// and the win particles; six tool panels on the right (x 5.5, y 3 down to -3 by 1.2), each tool at panel x -0.6 or
// +0.6 on layer 2, MouseDrag taking it back to its point. DiseaseManager's targets, rows y 2, 0, -2: fractures
// x -6.2 (their casts x -4.8), splinters x -3.2 (the swelling behind), grazes x 0.8 (their plasters behind), bruises
// x 2.6; two cut places x -1.2 (y 0.8, -1.2: four staples, the plaster behind) and the mouth (-1.2, 2.6; the pill
// behind). Tips: tweezers and stapler 0.5 left of the tool, the spray 1 left and 0.6 up, iodine 0.4 left and 0.1 up;
// the lens sits 2.4 left of the pointer. AnimPatient, AudioManagerAmbulance, the thermometer in the mouth, the fever
// glow, the heart monitor, the scanner's camera and filters, RangChange with its window, bar and rank sprites.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class AmbulanceScene
{
	static readonly float[] Rows = { 2, 0, -2 };

	public static void Build()
	{
		MainCamera();
		Transform canvas = UI<RectTransform>("Canvas");
		Ambulance amb = Obj("Ambulance").AddComponent<Ambulance>();
		amb.layout1 = Hidden(Obj("Layout1"));
		amb.layout2 = Hidden(Obj("Layout2"));
		amb.winParticle = Obj("WinParticles").AddComponent<ParticleSystem>();
		string[] patients = { "CatAmbulance", "PumaAmbulance", "DogAmbulance", "PumaDtpAmbulance", "RacoonAmbulance", "PigAmbulance" };
		amb.persons = new GameObject[patients.Length];
		for (int i = 0; i < patients.Length; i++)
			(amb.persons[i] = Obj(patients[i], null, -1.5f)).AddComponent<Animator>();
		Obj("AnimPatient").AddComponent<AnimPatient>().ambulance = amb;

		amb.fractures = Obj("PanelFractures", null, 5.5f, 3);
		amb.splinters = Obj("PanelSplinters", null, 5.5f, 1.8f);
		amb.cut = Obj("PanelCut", null, 5.5f, 0.6f);
		amb.abrasian = Obj("PanelAbrasion", null, 5.5f, -0.6f);
		amb.temperature = Obj("PanelTemperature", null, 5.5f, -1.8f);
		amb.iceInv = Obj("PanelIce", null, 5.5f, -3);

		Scaner scaner = Tool<Scaner>("Scaner", amb.fractures, -0.6f);
		Loop(scaner.gameObject, "scan");
		scaner.mesh = Obj("Lens", scaner.transform).AddComponent<MeshRenderer>();
		scaner.redLight = Obj("RedLight", scaner.transform);
		scaner.greenLight = Obj("GreenLight", scaner.transform);
		scaner.cam = Obj("ScanerCamera", null, 0, 0, 10).AddComponent<Camera>();
		scaner.cam.gameObject.AddComponent<CameraFilterPack_TV_Chromatical>().enabled = false;
		scaner.cam.gameObject.AddComponent<CameraFilterPack_TV_Distorted>().enabled = false;
		Gips gips = Tool<Gips>("Gips", amb.fractures, 0.6f);
		gips.point = Reloading(gips);

		Pincers pincers = Tool<Pincers>("Pincers", amb.splinters, -0.6f);
		pincers.pointHit = Obj("PointHit", pincers.transform, -0.5f);
		pincers.anim = pincers.gameObject.AddComponent<Animator>();
		Aerosol aerosol = Tool<Aerosol>("Aerosol", amb.splinters, 0.6f);
		Loop(aerosol.gameObject, "spray");
		aerosol.pointHit = Obj("PointHit", aerosol.transform, -1, 0.6f);
		aerosol.anim = aerosol.gameObject.AddComponent<Animator>();
		aerosol.particle = Obj("Spray", aerosol.pointHit.transform).AddComponent<ParticleSystem>();
		aerosol.circleBar = Ring("AerosolRing", canvas);

		Stapler stapler = Tool<Stapler>("Stapler", amb.cut, -0.6f);
		stapler.pointHit = Obj("PointHit", stapler.transform, -0.5f);
		stapler.anim = stapler.gameObject.AddComponent<Animator>();
		Plaster plaster = Tool<Plaster>("Plaster", amb.cut, 0.6f);
		plaster.point = Reloading(plaster);

		Iodine iodine = Tool<Iodine>("Iodine", amb.abrasian, -0.6f);
		Loop(iodine.gameObject, "dab");
		iodine.pointHit = Obj("PointHit", iodine.transform, -0.4f, 0.1f);
		iodine.animIodline = iodine.gameObject.AddComponent<Animator>();
		iodine.iodlineCup = Obj("Cup", iodine.transform);
		iodine.circleBar = Ring("IodineRing", canvas);
		PlasterIodine plasterIodine = Tool<PlasterIodine>("PlasterIodine", amb.abrasian, 0.6f);
		plasterIodine.point = Reloading(plasterIodine);

		Thermometer thermometer = Tool<Thermometer>("Thermometer", amb.temperature, -0.6f);
		thermometer.anim = thermometer.gameObject.AddComponent<Animator>();
		GameObject inMouth = Obj("ThermometerInMouth");
		inMouth.AddComponent<SpriteRenderer>().enabled = false;
		inMouth.AddComponent<ThermometerPosSetT>();
		thermometer.thermometerMouse = inMouth;
		Pill pill = Tool<Pill>("Pill", amb.temperature, 0.6f);
		Ice ice = Tool<Ice>("Ice", amb.iceInv, -0.6f);
		ice.circleBar = Ring("IceRing", canvas);
		(amb.scaner, amb.gips, amb.pincers, amb.aerosol, amb.stapler, amb.plaster) =
			(scaner.gameObject, gips.gameObject, pincers.gameObject, aerosol.gameObject, stapler.gameObject, plaster.gameObject);
		(amb.iodine, amb.plasterIodine, amb.thermometer, amb.pill, amb.ice) =
			(iodine.gameObject, plasterIodine.gameObject, thermometer.gameObject, pill.gameObject, ice.gameObject);

		Diseases(Obj("DiseaseManager"));

		AudioManagerAmbulance am = Obj("AudioManagerAmbulance").AddComponent<AudioManagerAmbulance>();
		am.audioSource = am.gameObject.AddComponent<AudioSource>();
		(am.gips, am.chip, am.plaster, am.stapler, am.plasterIodline) = (Clip("cast on"), Clip("splinter out"),
			Clip("plaster on"), Clip("staples in"), Clip("iodine plaster on"));
		(am.ice, am.thermometer, am.pill, am.win) = (Clip("ice on"), Clip("thermometer in"), Clip("pill taken"), Clip("win"));
		GameObject cardio = Obj("Cardio");
		Loop(cardio, "heartbeat");
		cardio.AddComponent<Cardio>();
		GameObject fever = Obj("FeverGlow", null, -1.5f, 2.6f);
		fever.AddComponent<Temperature>().head = fever.AddComponent<SpriteRenderer>();

		RangChange rc = Obj("RangChange").AddComponent<RangChange>();
		rc.rangWindow = UI<RectTransform>("RangWindow", canvas);
		rc.rangBarFilling = UI<Image>("RangBar", rc.rangWindow);
		rc.rangMain = UI<Image>("RangMain", rc.rangWindow);
		(rc.rang1, rc.rang2, rc.rang3, rc.rang4) = (Rank(1), Rank(2), Rank(3), Rank(4));
		(rc.rang5, rc.rang6, rc.rang7, rc.rang8) = (Rank(5), Rank(6), Rank(7), Rank(8));
	}

	// The five diseases (off until DiseaseManager turns them on) and their targets, hidden until a disease shows them.
	static void Diseases(GameObject dm)
	{
		Transform t = dm.transform;
		Fractures fractures = Off(dm.AddComponent<Fractures>());
		Splinters splinters = Off(dm.AddComponent<Splinters>());
		Abrasion abrasion = Off(dm.AddComponent<Abrasion>());
		Injury injury = Off(dm.AddComponent<Injury>());
		(fractures.fracture, fractures.gips) = (new GameObject[3], new GameObject[3]);
		(splinters.chips, splinters.convex) = (new GameObject[3], new GameObject[3]);
		(abrasion.spot, abrasion.plaster, injury.injury) = (new GameObject[3], new GameObject[3], new GameObject[3]);
		for (int i = 0; i < 3; i++)
		{
			float y = Rows[i];
			GameObject f = fractures.fracture[i] = Target("Fracture" + i, "Fracture", t, -6.2f, y, 0, 0.8f);
			f.AddComponent<Waypoint>();
			f.AddComponent<ParticleSystem>();
			Drawn(fractures.gips[i] = Target("Cast" + i, "Gips", t, -4.8f, y, 0, 0.8f), true);
			splinters.chips[i] = Target("Chip" + i, "Chip", t, -3.2f, y, 0, 0.6f);
			Drawn(splinters.convex[i] = Target("Swelling" + i, "Convex", t, -3.2f, y, 1, 0.8f), true);
			GameObject spot = abrasion.spot[i] = Target("Graze" + i, "Spot", t, 0.8f, y, 0, 0.8f);
			Drawn(spot, true).color = new Color(1, 0.5f, 0, 0); // iodine raises its alpha
			Obj("Scrape", spot.transform);
			Obj("Blood", spot.transform);
			Obj("Stain", Drawn(abrasion.plaster[i] = Target("GrazePlaster" + i, "PlasterIodline", t, 0.8f, y, 1, 0.8f), false).transform);
			injury.injury[i] = Target("Bruise" + i, "Injury", t, 2.6f, y, 0, 0.8f);
		}

		Cuts cuts = Off(dm.AddComponent<Cuts>());
		(cuts.cuts, cuts.cutsSprite, cuts.plasters) = (new GameObject[2], new GameObject[2], new GameObject[2]);
		for (int i = 0; i < 2; i++)
		{
			GameObject cut = cuts.cuts[i] = Hidden(Obj("Cut" + i, t, -1.2f, 0.8f - 2 * i));
			cut.tag = "Cut";
			(cuts.cutsSprite[i] = Obj("CutSprite", cut.transform)).AddComponent<SpriteRenderer>();
			for (int s = 0; s < 4; s++)
			{
				GameObject staple = Target("Staple", "Scobie", cut.transform, -0.45f + 0.3f * s, 0, 0, 0.25f, true);
				Drawn(staple, false);
			}
			Drawn(cuts.plasters[i] = Target("CutPlaster" + i, "Plaster", t, -1.2f, 0.8f - 2 * i, 1, 0.6f), false);
			cuts.plasters[i].GetComponent<BoxCollider2D>().size = new Vector2(1.4f, 0.6f);
		}
		Target("Mouth", "Mouse", t, -1.2f, 2.6f, 0, 0.6f, true).AddComponent<MouthPoint>();
		Target("MouthPill", "Pill", t, -1.2f, 2.6f, 1, 0.6f, true);
		dm.AddComponent<DiseaseManager>();
	}

	// A tool: its home point and, at the same place, the tool on layer 2 with its collider, MouseDrag and script.
	static T Tool<T>(string name, GameObject panel, float x) where T : MonoBehaviour
	{
		Transform point = Obj(name + "Point", panel.transform, x).transform;
		GameObject go = Obj(name, panel.transform, x);
		go.layer = 2;
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<MouseDrag>().point = point;
		return go.AddComponent<T>();
	}

	// A tool that hides after each use and comes back to its point: its renderer, and that point.
	static Transform Reloading(Component tool)
	{
		tool.gameObject.AddComponent<SpriteRenderer>();
		return tool.GetComponent<MouseDrag>().point;
	}

	static GameObject Target(string name, string tag, Transform parent, float x, float y, float z, float size, bool shown = false)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.tag = tag;
		go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
		return shown ? go : Hidden(go);
	}

	static SpriteRenderer Drawn(GameObject go, bool on)
	{
		SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
		sr.enabled = on;
		return sr;
	}

	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static T Off<T>(T b) where T : Behaviour
	{
		b.enabled = false;
		return b;
	}

	static Image Ring(string name, Transform canvas)
	{
		Image ring = UI<Image>(name, canvas);
		ring.fillAmount = 0;
		return ring;
	}

	static void Loop(GameObject go, string clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		(source.clip, source.loop) = (Clip(clip), true);
	}

	static AudioClip Clip(string name) => new AudioClip(name, 1);

	static Sprite Rank(int i) => new Sprite { name = "Rang" + i };
}
