// The corridor and lift levels: moving between lines by swipe and by tap, the pause buttons, the lift ride and walk out.
using System.Collections.Generic;
using System.Linq;
using FenveFen;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CorridorTests
{
	static string Active => SceneManager.GetActiveScene().name;

	// From the start to the main menu; the Ambulance scene (another area) is replaced by an empty one.
	static void ToMainMenu()
	{
		Play.Start();
		Engine.Builders["Ambulance"] = () => { };
		Assert.True(Play.Until(() => Active == "MainMenu" && !SceneLoader.Instance.IsLoadingLevel()));
	}

	// As the cabinet sends the doctor there.
	static Transform ToCorridor()
	{
		ToMainMenu();
		SceneLoader.Instance.SwitchToScene(Scenes.Corridor);
		Assert.True(Play.Until(() => Active == "Corridor"));
		return Engine.Find("Peppa").transform;
	}

	static void Pointer(float y, bool held)
	{
		Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(0, y, 0)));
		Input.SetButton(held);
		Engine.Frame();
	}

	// A press at 0, a drag to dy (world units; the swipe threshold is 15% of the screen, 1.5 units), a release.
	static void Swipe(float dy)
	{
		Pointer(0, true);
		Pointer(dy, true);
		Pointer(dy, false);
		Engine.Wait(0.3f);
	}

	static void Tap(float y)
	{
		Pointer(y, true);
		Pointer(y, false);
		Engine.Wait(0.3f);
	}

	static void AssertLine(Transform peppa, float y, int order)
	{
		Assert.Equal(y, peppa.position.y, 3);
		Assert.Equal(order, peppa.GetComponent<SpriteRenderer>().sortingOrder);
	}

	[Fact]
	public void SwipesMovePeppaOneLineWithinTheCorridorAndItsEndSwitchesToAmbulance()
	{
		Transform peppa = ToCorridor();
		AssertLine(peppa, -0.4f, 1);
		Swipe(2);
		AssertLine(peppa, 0.8f, 0);
		Swipe(2); // already on the first line
		AssertLine(peppa, 0.8f, 0);
		Swipe(1); // too short for a swipe
		AssertLine(peppa, 0.8f, 0);
		Swipe(-2);
		Swipe(-2);
		Swipe(-2); // past the last line
		AssertLine(peppa, -1.6f, 2);
		Assert.Equal(SwipeStates.None, InputController.SwipeState);

		float x = peppa.position.x;
		Engine.Wait(1);
		Assert.Equal(x + 2, peppa.position.x, 1); // she walks on at speed 2
		Assert.True(Play.Until(() => SceneLoader.Instance.IsLoadingLevel()));
		Assert.InRange(peppa.position.x, 8f, 8.1f); // the switch comes as she passes the end
		Assert.True(Play.Until(() => Active == "Ambulance"));
	}

	[Fact]
	public void TapsMoreThanAUnitAboveOrBelowPeppaMoveHerOneLine()
	{
		Transform peppa = ToCorridor();
		InputController.Instance.IsSwipe = false;
		Tap(1.2f);
		AssertLine(peppa, 0.8f, 0);
		Tap(1.5f); // 0.7 above: too near
		Tap(3f); // already on the first line
		AssertLine(peppa, 0.8f, 0);
		Tap(-1f);
		AssertLine(peppa, -0.4f, 1);
		Tap(-1.5f);
		Tap(-3f);
		AssertLine(peppa, -1.6f, 2);
	}

	[Fact]
	public void PauseStopsTimeAndShowsTheMenuResumeUndoesItMainMenuLeaves()
	{
		Transform peppa = ToCorridor();
		UIController ui = UIController.Instance;
		ui.BtnPause();
		float x = peppa.position.x;
		Engine.Wait(1.1f);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(x, peppa.position.x);
		Assert.True(ui.Fader.activeSelf);
		Assert.Equal(new Vector2(100, 0), ui.ResumeButton.anchoredPosition);
		Assert.Equal(new Vector2(-100, 0), ui.MainMenuButton.anchoredPosition);
		Assert.Equal(new Vector2(-120, -60), ui.PauseButton.anchoredPosition);

		ui.BtnResume();
		Engine.Wait(1.1f);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(peppa.position.x > x + 2);
		Assert.False(ui.Fader.activeSelf);
		Assert.Equal(new Vector2(470, 0), ui.ResumeButton.anchoredPosition);
		Assert.Equal(new Vector2(-470, 0), ui.MainMenuButton.anchoredPosition);
		Assert.Equal(new Vector2(60, -60), ui.PauseButton.anchoredPosition);

		ui.BtnPause();
		ui.BtnMainMenu();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Play.Until(() => Active == "MainMenu"));
	}

	[Fact]
	public void CheatRidesTheLiftAndPeppaWalksHerPathToAmbulance()
	{
		ToMainMenu();
		Cheat cheat = Engine.Find("Cheat").GetComponent<Cheat>();
		cheat.BtnUp(); cheat.BtnDown(); cheat.BtnDown(); // out of order: starts again
		cheat.BtnUp(); cheat.BtnDown(); cheat.BtnUp(); cheat.BtnDown();
		Engine.Frame();
		Assert.Equal("Lift", Active);

		Lift lift = Engine.Find("Lift").GetComponent<Lift>();
		SpriteRenderer light = lift.DoorIndicator.GetComponent<SpriteRenderer>();
		var ticks = new List<Vector2> { lift.StageIndicator.localPosition };
		Assert.True(Play.Until(() =>
		{
			if (lift.StageIndicator.localPosition != (Vector3)ticks.Last()) ticks.Add(lift.StageIndicator.localPosition);
			return light.color.g > 0;
		}));
		Assert.Equal(new[] { new Vector2(-5.417f, 2), new Vector2(-4.507f, 2), new Vector2(-3.535f, 2),
			new Vector2(-5.417f, 1.62f), new Vector2(-4.465f, 1.62f) }, ticks);
		Assert.Equal(0f, light.color.r);
		Assert.Equal(new Vector3(-4.079f, -1.081f, 0), lift.DoorIndicator.localPosition);

		float shown = 0; // the fade as the last frame before the swap left it
		Assert.True(Play.Until(() => { if (!lift.corridor.activeSelf) shown = lift.FadeImage.color.a; return lift.corridor.activeSelf; }));
		Assert.Equal(1f, shown); // swapped under a black screen
		Assert.False(lift.liftRoom.activeSelf);
		Assert.Equal(new Vector3(1.36f, 1.83f, -10), Camera.main.transform.position);
		Assert.True(Play.Until(() => lift.LiftAnimator.GetBool("IsOpened")));
		Assert.Equal(0f, lift.FadeImage.color.a);

		SpriteRenderer peppa = lift.Peppa.GetComponent<SpriteRenderer>();
		Assert.True(Play.Until(() => lift.Peppa.GetComponent<Animator>().IsTriggered("Walk")));
		Assert.Equal(3, peppa.sortingOrder);
		Assert.True(lift.Shadow.enabled);
		Assert.True(Play.Until(() => Engine.Logs.Contains("[anim] Door: IsOpened = False")));
		Assert.InRange(Vector3.Distance(lift.Peppa.position, lift.PepasPath[2]), 0f, 0.05f);
		Assert.Equal(3, peppa.sortingOrder);
		Assert.True(Play.Until(() => !lift.Shadow.enabled));
		Assert.InRange(Vector3.Distance(lift.Peppa.position, lift.PepasPath[3]), 0f, 0.05f);
		Assert.Equal(4, peppa.sortingOrder);
		Assert.True(Play.Until(() => Active == "Ambulance"));
	}
}
