// InitScene: the start scene. One persistent object holds SceneLoader (with its fade screen as a child), KeyListener,
// ScreenShotTaker, PromoModule and MarketBridge; SceneLoader and ScreenShotTaker keep it across loads.
using System.Collections.Generic;
using FenveFen;
using PromoPlugin;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class InitScene
{
	public static void Build()
	{
		MainCamera();
		GameObject loader = Obj("SceneLoader");
		Image fade = UI<Image>("Fade", loader.transform);
		fade.color = new Color(0, 0, 0, 0);
		fade.gameObject.SetActive(false);

		SceneLoader sl = loader.AddComponent<SceneLoader>();
		sl.fadeScreen = fade.gameObject;
		sl.splash_scenes = new List<Scenes> { Scenes.OBTAVEL_Splash };
		loader.AddComponent<KeyListener>();
		loader.AddComponent<ScreenShotTaker>();
		loader.AddComponent<PromoModule>().publisher_alias = "example-publisher";
		loader.AddComponent<MarketBridge>();
	}
}
