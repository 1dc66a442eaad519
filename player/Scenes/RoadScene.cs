// Road: the ambulance (CarController) drives right through lanes 1.6, 0.8, 0, -0.8; RoadCreator recycles three road
// pieces, each with ItemsCreator (obstacle, arrow, puddle, manhole) and BonusTime (a timer bonus); Timer, the HUD's
// ButtonController, CounterStar and the Pump. Items lie in rows y -0.5..-3, 2.2 below the lanes: the car's collider
// is shifted down by that much, so it meets the items of its own lane only.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class RoadScene
{
	public static void Build()
	{
		Camera cam = MainCamera();
		cam.gameObject.AddComponent<CameraAspect>();
		Transform pointCenter = Obj("PointCenter", cam.transform).transform; // taps above the screen's middle go up
		GameObject pointDestroy = Obj("PointDestroy", cam.transform, -14.22f); // a road width behind the left edge

		GameObject car = Obj("Car", null, 0, 0.8f);
		car.tag = "Car";
		BoxCollider2D body = car.AddComponent<BoxCollider2D>();
		body.size = new Vector2(1.6f, 0.4f);
		body.offset = new Vector2(0, -2.2f);
		CarController cc = car.AddComponent<CarController>();
		cc.animCar = car.AddComponent<Animator>();
		cc.pointCenter = pointCenter;
		cc.explosion = Obj("Explosion").AddComponent<ParticleSystem>();
		cc.paddle = Obj("PaddleSplash").AddComponent<ParticleSystem>();
		cc.bonusTime = UI<RectTransform>("BonusTimePanel");
		cc.bonusTime.localScale = Vector3.zero;
		cam.gameObject.AddComponent<CameraFollow>().target = car;

		Transform prefabs = Obj("Prefabs").transform;
		prefabs.gameObject.SetActive(false);
		GameObject road = Obj("Road", prefabs);
		ItemsCreator items = road.AddComponent<ItemsCreator>();
		items.items = new[] { Item("Obstacle", "Obstacle", prefabs), Item("Arrow", "Arrow", prefabs),
			Item("Paddle", "Paddle", prefabs), Item("Holdback", "Holdback", prefabs) };
		items.items[0].AddComponent<Road.Obstacle>();
		GameObject bonus = Obj("BonusTimer", prefabs);
		bonus.tag = "Bonus";
		bonus.AddComponent<CircleCollider2D>().radius = 0.3f;
		road.AddComponent<BonusTime>().timer = bonus;
		RoadCreator rc = Obj("RoadCreator").AddComponent<RoadCreator>();
		rc.road = road;
		rc.pointDestroy = pointDestroy;
		rc.amountRoad = 3; // as its step ahead (three widths) needs

		Transform canvas = UI<RectTransform>("Canvas");
		cc.panelBurn = UI<Image>("PanelBurn", canvas);
		cc.panelBurn.color = new Color(1, 1, 0, 0);
		ButtonController bc = Obj("ButtonController").AddComponent<ButtonController>();
		bc.btnPause = UI<RectTransform>("BtnPause", canvas, -60, -60);
		bc.panelTimer = UI<RectTransform>("PanelTimer", canvas, 50, -50);
		bc.panelLangth = UI<RectTransform>("PanelLength", canvas, 0, -30);
		bc.panelPause = UI<RectTransform>("PanelPause", canvas, 0, -80);
		bc.panelWin = UI<RectTransform>("PanelWin", canvas, 0, 800); // above the screen until won
		Timer timer = Obj("Timer").AddComponent<Timer>();
		timer.fillingPanel = UI<Image>("DistanceFill", bc.panelLangth);
		timer.fillinTimer = UI<Image>("TimerFill", bc.panelTimer);
		timer.arrow = UI<RectTransform>("TimerArrow", bc.panelTimer);
		Obj("CounterStar").AddComponent<CounterStar>().txtCounterStar = UI<Text>("StarCount", bc.panelTimer);

		GameObject pump = Obj("Pump", null, 0, 0.46f);
		pump.tag = "Pump";
		pump.transform.localScale = Vector3.zero; // comes out when the wheel bursts
		pump.AddComponent<BoxCollider2D>().size = new Vector2(1, 1.5f);
		Pump p = pump.AddComponent<Pump>();
		p.anim = pump.AddComponent<Animator>();
		p.car = car;
	}

	// An item prefab: tagged, with a flat polygon collider.
	static GameObject Item(string name, string tag, Transform prefabs)
	{
		GameObject go = Obj(name, prefabs);
		go.tag = tag;
		go.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-0.5f, -0.3f), new Vector2(0.5f, -0.3f), new Vector2(0.5f, 0.3f), new Vector2(-0.5f, 0.3f) };
		return go;
	}
}
