// Corridor: Peppa walks right past three lines to the corridor's end; InputController moves her between lines;
// UIController's pause, resume and main-menu buttons with the fader.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class CorridorScene
{
	public static void Build()
	{
		MainCamera();
		Corridor corridor = Obj("Corridor").AddComponent<Corridor>();
		corridor.lines = new[] { 0.8f, -0.4f, -1.6f }; // back (top) to front
		corridor.line = 1;
		corridor.end = Obj("End", null, 8, 0).transform;

		GameObject peppa = Obj("Peppa", null, -7, corridor.lines[1]);
		peppa.AddComponent<SpriteRenderer>();
		peppa.AddComponent<Animator>();
		peppa.AddComponent<PeppasControllerCorridor>().PositionController = peppa.transform;
		Obj("InputController").AddComponent<InputController>();

		Transform canvas = UI<RectTransform>("Canvas");
		UIController ui = Obj("UIController").AddComponent<UIController>();
		ui.PauseButton = UI<RectTransform>("PauseButton", canvas, 60, -60);
		ui.ResumeButton = UI<RectTransform>("ResumeButton", canvas, 470, 0); // off screen until paused
		ui.MainMenuButton = UI<RectTransform>("MainMenuButton", canvas, -470, 0);
		Image fader = UI<Image>("Fader", canvas);
		fader.color = new Color(0, 0, 0, 0.5f);
		fader.gameObject.SetActive(false);
		ui.Fader = fader.gameObject;
	}
}
