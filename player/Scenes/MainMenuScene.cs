// MainMenu: the menu's panels and buttons (Play to Cabinet, MoreGames, Banner, Cheat), its labels, its music.
using FenveFen;
using PromoPlugin;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class MainMenuScene
{
	public static void Build()
	{
		MainCamera();
		Transform canvas = UI<RectTransform>("Canvas");
		Label("Title", canvas, LanguageText.AliasNames.game_label);

		// Placed as MainMenu.BtnSettings' first layout.
		RectTransform play = UI<RectTransform>("Play", canvas, 0, -300);
		// Play takes the pointer to Cabinet through SwitchBackToScene, the component Cabinet's
		// Back object uses to return to MainMenu.
		play.gameObject.AddComponent<SwitchBackToScene>().target_scene = Scenes.Cabinet;
		Label("PlayLabel", play, LanguageText.AliasNames.play_btn);
		RectTransform ads = UI<RectTransform>("Ads", canvas, 50, 50);
		// MoreGames is a child of Ads, so its anchored (0, 0) places it relative to Ads; hiding
		// panelADS takes it along.
		OpenPublishserAccount more = UI<OpenPublishserAccount>("MoreGames", ads);
		Label("MoreGamesLabel", more.transform, LanguageText.AliasNames.more_games_btn);

		GameObject menu = Obj("Menu");
		MainMenu mm = menu.AddComponent<MainMenu>();
		// btnPlay is the same RectTransform that carries the scene switch, not a copy.
		mm.btnPlay = play;
		mm.btnPause = UI<RectTransform>("Pause", canvas, 0, 400);
		mm.panelLanguage = UI<RectTransform>("Language", canvas, -75, -200);
		mm.panelSettings = UI<RectTransform>("Settings", canvas, 0, -75);
		mm.panelADS = ads;
		menu.AddComponent<MainMenuController>();

		// Banner and Cheat get no references here.
		Obj("Banner").AddComponent<MoveBanner>();
		Obj("Cheat").AddComponent<Cheat>();
	}

	/// <summary>
	/// The Text starts empty; LanguageText holds the alias that names its string.
	/// </summary>
	static void Label(string name, Transform parent, LanguageText.AliasNames alias)
	{
		UI<Text>(name, parent).gameObject.AddComponent<LanguageText>().alias = alias;
	}
}
