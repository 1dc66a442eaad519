// The road level: lanes, taps and buttons, recycled road, what the car meets, the level's end, the HUD; then the accident scene.
using System.Linq;
using FenveFen;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RoadTests
{
	static readonly float[] Lanes = { 1.6f, 0.8f, 0, -0.8f }, Rows = { -0.5f, -1.4f, -2.2f, -3 }, BonusRows = { -0.5f, -1.3f, -2.1f, -3 };
	static string Active => SceneManager.GetActiveScene().name;
	static Transform car;
	static ButtonController hud;

	// From the start to the menu, then the switch to scene as the game makes it; Ambulance (another area) is empty here.
	static void To(Scenes scene)
	{
		Play.Start();
		Engine.Builders["Ambulance"] = () => { };
		Assert.True(Play.Until(() => Active == "MainMenu" && !SceneLoader.Instance.IsLoadingLevel()));
		Random.InitState(3);
		SceneLoader.Instance.SwitchToScene(scene);
		Assert.True(Play.Until(() => Active == scene.ToString() && !SceneLoader.Instance.IsLoadingLevel()));
		car = Engine.Find("Car").transform;
		hud = Engine.Find("ButtonController")?.GetComponent<ButtonController>();
	}

	static void Click(float x, float y)
	{
		Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
		Input.SetButton(true);
		Engine.Frame();
		Input.SetButton(false);
		Engine.Frame();
	}

	static void Lane(float y) { Engine.Wait(0.3f); Assert.Equal(y, car.position.y, 3); }

	// A copy of the named prefab (or the pool's own item) laid ahead of the car at that height.
	static GameObject Lay(string name, float y, float dx = 2, bool copy = true)
	{
		GameObject go = copy ? Object.Instantiate(Engine.Find(name)) : Engine.Find(name);
		go.SetActive(true);
		go.transform.position = new Vector3(car.position.x + dx, y, 0);
		return go;
	}

	[Fact]
	public void TapsAndLaneButtonsMoveTheCarOneLaneWithinTheFour()
	{
		To(Scenes.Road);
		Lane(0.8f);
		Click(0, 2); Lane(1.6f);
		Click(0, 2); Lane(1.6f); // past the top lane
		Click(0, -2); Lane(0.8f);
		hud.BtnDownMove(); Lane(0);
		hud.BtnDownMove(); Lane(-0.8f);
		hud.BtnDownMove(); Lane(-0.8f);
		hud.BtnUpMove(); Lane(0);
		Assert.Equal(6, Engine.Logs.Count(l => l == "[sound] upDownCar"));
	}

	[Fact]
	public void PiecesBehindMoveThreeWidthsAheadWithFreshItemsOnePerRowAndABonus()
	{
		To(Scenes.Road);
		var pieces = Engine.Find("RoadCreator").GetComponent<RoadCreator>().listRoad;
		for (int k = 1; k <= 4; k++)
		{
			Assert.True(Play.Until(() => pieces.Max(p => p.transform.position.x) > 14.22f * (k + 1.5f), 5));
			Assert.Equal(new[] { 0, 1, 2 }.Select(i => 14.22f * (k + i)), pieces.Select(p => p.transform.position.x).OrderBy(x => x), new Tol());
			GameObject ahead = pieces.OrderBy(p => p.transform.position.x).Last();
			var items = ahead.GetComponent<ItemsCreator>().listItems.Where(i => i.activeSelf).ToList();
			Assert.NotEmpty(items);
			Assert.All(items, i => Assert.InRange(i.transform.position.x - ahead.transform.position.x, -6.01f, 6.01f));
			Assert.Equal(items.Count, items.Select(i => i.transform.position.y).Distinct().Count());
			Assert.All(items, i => Assert.Contains(i.transform.position.y, Rows));
			GameObject bonus = ahead.GetComponent<BonusTime>().listTimer.Single();
			Assert.True(bonus.activeSelf);
			Assert.Contains(bonus.transform.position.y, BonusRows);
		}
	}

	class Tol : System.Collections.Generic.IEqualityComparer<float>
	{
		public bool Equals(float a, float b) => Mathf.Abs(a - b) < 0.01f;
		public int GetHashCode(float f) => 0;
	}

	// In each lane the car meets the obstacle and the bonus of its own row, and none of the other rows'.
	[Fact]
	public void EachLaneMeetsTheItemsOfItsOwnRowOnly()
	{
		for (int lane = 0; lane < 4; lane++)
		{
			To(Scenes.Road);
			car.position = new Vector3(car.position.x, Lanes[lane], 0);
			var obstacles = Rows.Select(y => Lay("Obstacle", y)).ToList();
			var bonuses = BonusRows.Select(y => Lay("BonusTimer", y, 5)).ToList();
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
		Assert.True(Play.Until(() => !obstacle.activeSelf, 1));
		Assert.Equal(0.05f, CarController.speed);
		Assert.True(Engine.Find("Explosion").GetComponent<ParticleSystem>().isPlaying);
		Assert.Contains("[sound] Vzryv1", Engine.Logs);
		Engine.Wait(1);
		Assert.Equal(0.1f, CarController.speed);

		GameObject arrow = Lay("Arrow", -1.4f);
		Assert.True(Play.Until(() => CarController.speed == 0.17f, 1));
		Assert.True(arrow.activeSelf);
		Assert.False(arrow.GetComponent<PolygonCollider2D>().enabled);
		Engine.Wait(1.1f);
		Lay("Paddle", -1.4f);
		Assert.True(Play.Until(() => CarController.speed == 0.06f, 1));
		Assert.Contains("[particles] PaddleSplash", Engine.Logs);
		Engine.Wait(1.1f);
		Assert.Equal(0.1f, CarController.speed);

		float left = Timer.timer;
		Lay("BonusTimer", -1.3f);
		Assert.True(Play.Until(() => CounterStar.counterStar == 1, 1));
		Assert.InRange(Timer.timer - left, 4.9f, 5);
		Engine.Frame();
		Assert.Equal("1", Engine.Find("StarCount").GetComponent<Text>().text);
	}

	[Fact]
	public void ManholeStopsTheCarAndTimerUntilFourPumpsSendItBackToItsLane()
	{
		To(Scenes.Road);
		Lay("Holdback", -1.4f);
		Assert.True(Play.Until(() => CarController.isCrash, 1));
		float left = Timer.timer;
		hud.BtnUpMove();
		Click(0, 2); // neither the buttons nor taps move the car now
		Engine.Wait(2.1f);
		Assert.Equal(left, Timer.timer);
		Assert.Equal(2.5f, car.position.y, 2);
		Assert.Equal(2f, Camera.main.orthographicSize);
		Assert.Equal(new Vector2(60, -60), hud.btnPause.anchoredPosition);
		Transform pump = Engine.Find("Pump").transform;
		Assert.Equal(new Vector3(car.position.x + 1.7f, 0.46f, 0), pump.position);
		Assert.Equal(Vector3.one, pump.localScale);

		Click(pump.position.x, 0.46f);
		Click(pump.position.x, 0.46f); // before the pump is back up: not counted
		Engine.Wait(0.7f);
		Assert.Equal(1, Pump.countTaps);
		for (int i = 0; i < 3; i++) { Click(pump.position.x, 0.46f); Engine.Wait(0.7f); }
		Assert.False(CarController.isCrash);
		Engine.Wait(2.1f);
		Assert.Equal(0.8f, car.position.y, 3);
		Assert.Equal(4f, Camera.main.orthographicSize);
		Assert.Equal(0.1f, CarController.speed);
		Assert.True(Timer.timer < left);
		Assert.True(ButtonController.isButtonActive);
	}

	[Fact]
	public void PastTheDistanceTheWinPanelComesDownAndNextLevelGoesToAccident()
	{
		To(Scenes.Road);
		car.GetComponent<CarController>().distance = car.position.x + 3;
		Assert.True(Play.Until(() => RoadCreator.isWin, 1));
		float left = Timer.timer;
		Engine.Wait(1.1f);
		Assert.Equal(left, Timer.timer);
		Assert.Equal(Vector2.zero, hud.panelWin.anchoredPosition);
		hud.BtnNextLevel();
		Assert.True(Play.Until(() => Active == "Accident"));
	}

	[Fact]
	public void WhenTheTimerRunsOutTheLosingClipPlaysThenCabinet()
	{
		To(Scenes.Road);
		Timer.timer = 0.2f;
		Assert.True(Play.Until(() => Engine.Logs.Contains("[sound] hp-11"), 1));
		float at = Time.time;
		Assert.Equal(0, CarController.speed);
		Assert.True(Play.Until(() => SceneLoader.Instance.IsLoadingLevel(), 3));
		Assert.InRange(Time.time - at, 2, 2.05f); // the clip's length
		Assert.Equal(new Vector2(60, -60), hud.btnPause.anchoredPosition);
		Assert.Equal(new Vector2(0, 800), hud.panelWin.anchoredPosition);
		Assert.True(Play.Until(() => Active == "Cabinet"));
	}

	[Fact]
	public void PauseResumeRestartAndMainMenu()
	{
		To(Scenes.Road);
		hud.BtnPause();
		float x = car.position.x;
		Engine.Wait(1.1f);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(x, car.position.x);
		Assert.Equal(new Vector2(0, 130), hud.panelPause.anchoredPosition);
		hud.BtnResume();
		Engine.Wait(1.1f);
		Assert.True(car.position.x > x + 6);
		Assert.Equal(new Vector2(0, -80), hud.panelPause.anchoredPosition);
		Assert.Equal(2, Engine.Logs.Count(l => l == "[sound] ALARM2"));

		CounterStar.counterStar = 3;
		hud.BtnPause();
		hud.BtnRestart();
		Engine.Frame();
		Assert.Equal(2, Engine.Logs.Count(l => l == "[scene] Road"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, CounterStar.counterStar);
		Engine.Find("ButtonController").GetComponent<ButtonController>().BtnMainMenu();
		Assert.True(Play.Until(() => Active == "MainMenu"));
	}

	[Fact]
	public void AccidentPutsTheCameraAtThePatientAndTheCarDrivesInBeforeAmbulance()
	{
		AccidentChooise.accidentPos = 32;
		To(Scenes.Accident);
		Assert.Equal(new Vector3(32, 0, -10), Camera.main.transform.position);
		Assert.Equal(22, car.position.x);
		Assert.Contains("[sound] Bolno (skoraja zabiraet postradavshego)", Engine.Logs);
		Assert.True(Play.Until(() => SceneLoader.Instance.IsLoadingLevel(), 3));
		Assert.InRange(car.position.x, 26, 32);
		Assert.True(Play.Until(() => Active == "Ambulance"));
	}
}
