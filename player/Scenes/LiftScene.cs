// Lift: the lift room with its floor and door indicators; the corridor (hidden until the fade) with the lift's
// doors, a door, and Peppa with her shadow; the fade image; Lift runs the ride and Peppa's walk out.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class LiftScene
{
	public static void Build()
	{
		MainCamera();
		GameObject room = Obj("LiftRoom");
		GameObject corridor = Obj("LiftCorridor");
		corridor.SetActive(false);

		Lift lift = Obj("Lift").AddComponent<Lift>();
		lift.liftRoom = room;
		lift.corridor = corridor;
		lift.StageIndicator = Obj("StageIndicator", room.transform, -5.417f, 2f).transform;
		GameObject light = Obj("DoorIndicator", room.transform, -4.079f, -0.7f);
		light.AddComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
		lift.DoorIndicator = light.transform;
		lift.LiftAnimator = Obj("LiftDoors", corridor.transform, 0, 1.5f).AddComponent<Animator>();
		lift.DoorAnimator = Obj("Door", corridor.transform, 3, 1.5f).AddComponent<Animator>();

		GameObject peppa = Obj("Peppa", corridor.transform, 0, 1.5f);
		peppa.AddComponent<SpriteRenderer>();
		peppa.AddComponent<Animator>();
		peppa.AddComponent<PeppasControllerCorridor>().PositionController = peppa.transform;
		lift.Peppa = peppa.transform;
		lift.Shadow = Obj("Shadow", peppa.transform, 0, -0.5f).AddComponent<SpriteRenderer>();
		// Out of the lift, along the corridor, through the door (third point), on past it (fourth).
		lift.PepasPath = new[] { new Vector3(0, 0.5f), new Vector3(2, 0.5f), new Vector3(3, 0.5f), new Vector3(4.5f, 0.5f) };

		Image fade = UI<Image>("FadeImage", UI<RectTransform>("Canvas"));
		fade.color = new Color(0, 0, 0, 0);
		lift.FadeImage = fade;
	}
}
