// The road level: lanes, the recycled road, what the car meets, the end, the HUD; then the accident scene.
using System.Linq;
using FenveFen;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the Road level through the real menu switch and moves objects by hand to force each event,
/// then checks the Accident scene.
/// </summary>
public class RoadTests
{
	/// <summary>
	/// Index i of each array belongs to the same lane, top to bottom: a car at Lanes[i] meets
	/// obstacles at Rows[i] and bonuses at BonusRows[i].
	/// </summary>
	static readonly float[] Lanes = { 1.6f, 0.8f, 0, -0.8f }, Rows = { -0.5f, -1.4f, -2.2f, -3 }, BonusRows = { -0.5f, -1.3f, -2.1f, -3 };
	static string Active => SceneManager.GetActiveScene().name;
	/// <summary>
	/// Static so the helpers reach them; To sets both again for each scene.
	/// </summary>
	static Transform car;
	static ButtonController hud;

	// From the start to the menu, then to scene as the game switches; Ambulance (another area) is empty here.
	static void To(Scenes scene)
	{
		Play.Start();
		Engine.Builders["Ambulance"] = () => { };
		Until(() => Active == "MainMenu" && !SceneLoader.Instance.IsLoadingLevel());
		// A fixed seed makes the level's random item placement repeat from run to run.
		Random.InitState(3);
		SceneLoader.Instance.SwitchToScene(scene);
		Until(() => Active == scene.ToString() && !SceneLoader.Instance.IsLoadingLevel());
		car = Engine.Find("Car").transform;
		// Null when the scene has no ButtonController, as in the Accident test.
		hud = Engine.Find("ButtonController")?.GetComponent<ButtonController>();
	}

	/// <summary>
	/// Points the mouse at a world position's screen pixel, presses for one frame and releases on
	/// the next.
	/// </summary>
	static void Click(float x, float y)
	{
		Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
		Input.SetButton(true); Engine.Frame();
		Input.SetButton(false); Engine.Frame();
	}

	static void Until(System.Func<bool> done, float s = 10) => Assert.True(Play.Until(done, s));

	/// <summary>
	/// Waits 0.3 s for the lane change to finish, then compares y to 3 decimals.
	/// </summary>
	static void Lane(float y) { Engine.Wait(0.3f); Assert.Equal(y, car.position.y, 3); }

	// A copy of a prefab ahead of the car.
	static GameObject Lay(string name, float y, float dx = 2)
	{
		// The copy is activated and placed dx ahead of the car in row y.
		GameObject go = Object.Instantiate(Engine.Find(name));
		go.SetActive(true);
		go.transform.position = new Vector3(car.position.x + dx, y, 0);
		return go;
	}

	[Fact]
	public void TapsAndLaneButtonsMoveTheCarOneLaneWithinTheFour()
	{
		To(Scenes.Road);
		// The car starts in the second lane from the top.
		Lane(0.8f);
		Click(0, 2); Lane(1.6f);
		Click(0, 2); Lane(1.6f); // past the top lane
		Click(0, -2); Lane(0.8f);
		hud.BtnDownMove(); Lane(0);
		hud.BtnDownMove(); Lane(-0.8f);
		hud.BtnDownMove(); Lane(-0.8f);
		hud.BtnUpMove(); Lane(0);
		// Only the three taps play the sound; the lane buttons move the car silently.
		Assert.Equal(3, Engine.Logs.Count(l => l == "[sound] upDownCar")); // taps only
	}

	[Fact]
	public void PiecesBehindMoveThreeWidthsAheadWithFreshItemsOnePerRowAndABonus()
	{
		To(Scenes.Road);
		var pieces = Engine.Find("RoadCreator").GetComponent<RoadCreator>().listRoad;
		for (int k = 1; k <= 4; k++)
		{
			// Pieces are 14.22 wide and start at 0, 1 and 2 widths. For k = 1 the furthest must
			// pass 35.55, which only the piece moved from 0 to 3 widths (42.66) does.
			Until(() => pieces.Max(p => p.transform.position.x) > 14.22f * (k + 1.5f), 5);
			Assert.Equal(new[] { k, k + 1, k + 2 }, pieces.Select(p => (int)System.Math.Round(p.transform.position.x / 14.22f)).OrderBy(i => i));
			GameObject ahead = pieces.OrderBy(p => p.transform.position.x).Last();
			var items = ahead.GetComponent<ItemsCreator>().listItems.Where(i => i.activeSelf).ToList();
			Assert.All(items, i => Assert.InRange(i.transform.position.x - ahead.transform.position.x, -6.01f, 6.01f));
			// Holds only if every active item sits on a different row and each row is one of Rows.
			Assert.Equal(items.Count, items.Select(i => i.transform.position.y).Distinct().Intersect(Rows).Count());
			// Each recycled piece has exactly one active bonus.
			GameObject bonus = ahead.GetComponent<BonusTime>().listTimer.Single(b => b.activeSelf);
			Assert.Contains(bonus.transform.position.y, BonusRows);
		}
	}

	// In each lane the car meets the obstacle and the bonus of its own row, and none of the other rows'.
	[Fact]
	public void EachLaneMeetsTheItemsOfItsOwnRowOnly()
	{
		for (int lane = 0; lane < 4; lane++)
		{
			// A fresh game for each lane, so items hit in one lane don't carry over.
			To(Scenes.Road);
			car.position = new Vector3(car.position.x, Lanes[lane], 0);
			var obstacles = Rows.Select(y => Lay("Obstacle", y)).ToList();
			var bonuses = BonusRows.Select(y => Lay("BonusTimer", y, 5)).ToList();
			// 1.5 s is enough for the car to pass both lines of items.
			Engine.Wait(1.5f);
			Assert.Equal(Enumerable.Range(0, 4).Select(i => i != lane), obstacles.Select(o => o.activeSelf));
			Assert.Equal(Enumerable.Range(0, 4).Select(i => i != lane), bonuses.Select(o => o.activeSelf));
		}
	}

	[Fact]
	public void ObstacleArrowPuddleAndBonusChangeSpeedTimeAndStars()
	{
		To(Scenes.Road);
		GameObject obstacle = Lay("Obstacle", -1.4f);
		// A hit deactivates the obstacle and slows the car to 0.05; after 1 s it is back to 0.1.
		Until(() => !obstacle.activeSelf, 1);
		Assert.Equal(0.05f, CarController.speed);
		Assert.True(Engine.Find("Explosion").GetComponent<ParticleSystem>().isPlaying);
		Engine.Wait(1);
		Assert.Equal(0.1f, CarController.speed);

		GameObject arrow = Lay("Arrow", -1.4f);
		Until(() => CarController.speed == 0.17f, 1);
		// The arrow stays visible, but its collider is turned off so it acts only once.
		Assert.True(arrow.activeSelf && !arrow.GetComponent<Collider2D>().enabled);
		Engine.Wait(1.1f);
		Lay("Paddle", -1.4f);
		Until(() => CarController.speed == 0.06f, 1);
		Assert.Contains("[particles] PaddleSplash", Engine.Logs);
		Engine.Wait(1.1f);
		Assert.Equal(0.1f, CarController.speed);

		float left = Timer.timer;
		Lay("BonusTimer", -1.3f);
		Until(() => CounterStar.counterStar == 1, 1);
		// The bonus adds 5 s; the timer keeps running down meanwhile, hence the lower bound of
		// 4.7.
		Assert.InRange(Timer.timer - left, 4.7f, 5);
		// One more frame for the star label to show the new count.
		Engine.Frame();
		Assert.Equal("1", Engine.Find("StarCount").GetComponent<Text>().text);
	}

	[Fact]
	public void ManholeStopsTheCarAndTimerUntilFourPumpsSendItBackToItsLane()
	{
		To(Scenes.Road);
		Lay("Holdback", -1.4f);
		Until(() => CarController.isCrash, 1);
		float left = Timer.timer;
		hud.BtnUpMove();
		Click(0, 2);
		Assert.Equal(0.8f, CarController.posY); // neither moved it
		Engine.Wait(2.1f);
		// The timer is frozen while the car is stuck.
		Assert.Equal(left, Timer.timer);
		Assert.InRange(car.position.y, 2.45f, 2.5f); // pulled over
		// The camera zooms in to 2 during the stop and is back to 4 after the repair.
		Assert.Equal(2f, Camera.main.orthographicSize);
		Assert.InRange(hud.btnPause.anchoredPosition.x, 59, 60); // the HUD hides
		Transform pump = Engine.Find("Pump").transform;
		// The pump appears 1.7 ahead of the car at height 0.46.
		Assert.Equal(new Vector3(car.position.x + 1.7f, 0.46f, 0), pump.position);
		Assert.Equal(Vector3.one, pump.localScale);

		Click(pump.position.x, 0.46f);
		Click(pump.position.x, 0.46f); // before the pump is back up: not counted
		Engine.Wait(0.7f);
		Assert.Equal(1, Pump.countTaps);
		// Three more taps, each after the pump is back up, make four counted taps, which ends the
		// crash.
		for (int i = 0; i < 3; i++) { Click(pump.position.x, 0.46f); Engine.Wait(0.7f); }
		Assert.False(CarController.isCrash);
		Engine.Wait(2.1f);
		// The car is back in its starting lane.
		Assert.Equal(0.8f, car.position.y, 3);
		Assert.Equal(Vector3.zero, pump.localScale);
		Assert.Equal(4f, Camera.main.orthographicSize);
		Assert.True(Timer.timer < left);
		Assert.True(ButtonController.isButtonActive);
	}

	[Fact]
	public void PastTheDistanceTheWinPanelComesDownAndNextLevelGoesToAccident()
	{
		To(Scenes.Road);
		// The finish is set 3 units ahead, so the win comes within a second.
		car.GetComponent<CarController>().distance = car.position.x + 3;
		Until(() => RoadCreator.isWin, 1);
		float left = Timer.timer;
		Engine.Wait(1.1f);
		Assert.Equal(left, Timer.timer); // stopped
		Assert.Equal(Vector2.zero, hud.panelWin.anchoredPosition);
		hud.BtnNextLevel();
		Until(() => Active == "Accident");
	}

	[Fact]
	public void WhenTheTimerRunsOutTheLosingClipPlaysThenCabinet()
	{
		To(Scenes.Road);
		// Just over 0.2 s of timer is left, so it runs out almost at once.
		Timer.timer = 0.2f;
		Until(() => Engine.Logs.Contains("[sound] hp-11"), 1);
		float at = Time.time;
		Assert.Equal(0, CarController.speed);
		Until(() => SceneLoader.Instance.IsLoadingLevel(), 3);
		Assert.InRange(Time.time - at, 2, 2.05f); // the clip's length
		Assert.Equal(new Vector2(60, -60), hud.btnPause.anchoredPosition);
		Until(() => Active == "Cabinet");
	}

	// Shorter frames (here in game time) cover less road each: 6 units a second of the timer, at any frame rate.
	[Fact]
	public void CarCoversTheRoadByTimeNotByFrames()
	{
		To(Scenes.Road);
		Time.timeScale = 0.5f;
		float x = car.position.x, left = Timer.timer;
		Engine.Wait(1);
		// Distance is 6 times the drop in the timer, to 2 decimals, e.g. a drop of 0.5 means 3
		// units.
		Assert.Equal(6 * (left - Timer.timer), car.position.x - x, 2);
	}

	[Fact]
	public void PauseResumeRestartAndMainMenu()
	{
		To(Scenes.Road);
		hud.BtnPause();
		float x = car.position.x;
		// While paused the time scale is 0 and the car does not move.
		Engine.Wait(1.1f);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(x, car.position.x);
		Assert.Equal(new Vector2(0, 130), hud.panelPause.anchoredPosition);
		hud.BtnResume();
		Engine.Wait(1.1f);
		// Resumed, more than 6 units in 1.1 s.
		Assert.True(car.position.x > x + 6);
		Assert.Equal(new Vector2(0, -80), hud.panelPause.anchoredPosition);

		CounterStar.counterStar = 3;
		hud.BtnPause();
		// Restart reloads Road, so its scene log appears twice, and it resets the time scale and
		// the stars.
		hud.BtnRestart();
		Engine.Frame();
		Assert.Equal(2, Engine.Logs.Count(l => l == "[scene] Road"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, CounterStar.counterStar);
		Engine.Find("ButtonController").GetComponent<ButtonController>().BtnMainMenu(); // the new scene's
		Until(() => Active == "MainMenu");
	}

	[Fact]
	public void AccidentPutsTheCameraAtThePatientAndTheCarDrivesInBeforeAmbulance()
	{
		// Set before the switch so the Accident scene reads it as it builds.
		AccidentChooise.accidentPos = 32;
		To(Scenes.Accident);
		Assert.Equal(new Vector3(32, 0, -10), Camera.main.transform.position);
		// The car starts 10 units short of the patient, at x = 22.
		Assert.Equal(22, car.position.x);
		Assert.Contains("[sound] Bolno (skoraja zabiraet postradavshego)", Engine.Logs);
		Until(() => SceneLoader.Instance.IsLoadingLevel(), 3);
		// When loading begins the car is somewhere between 26 and the patient at 32.
		Assert.InRange(car.position.x, 26, 32);
		Until(() => Active == "Ambulance");
	}
}
