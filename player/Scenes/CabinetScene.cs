// Cabinet: the doctor (PeppasController) with the cameras' and phone's Animators and the case and handset she hides,
// Cabinet's references, CabinetRang's eight badges (hidden until earned), Escape back to MainMenu, CameraAspect.
using FenveFen;
using UnityEngine;
using static Build;

public static class CabinetScene
{
	public static void Build()
	{
		Camera cam = MainCamera();
		cam.gameObject.AddComponent<CameraAspect>();
		Animator cameras = cam.gameObject.AddComponent<Animator>();

		Animator phone = Obj("Phone").AddComponent<Animator>();
		SpriteRenderer handset = Obj("Handset", phone.transform).AddComponent<SpriteRenderer>();
		SpriteRenderer bag = Obj("Case").AddComponent<SpriteRenderer>();

		GameObject doctor = Obj("Peppa");
		Animator peppa = doctor.AddComponent<Animator>();
		PeppasController pc = doctor.AddComponent<PeppasController>();
		pc.camerasAnimator = cameras;
		pc.phonesAnimator = phone;
		pc.caseHide = bag.gameObject;
		pc.phoneHide = handset.gameObject;

		Cabinet cabinet = Obj("Cabinet").AddComponent<Cabinet>();
		cabinet.phoneDropped = handset;
		cabinet.caseDropped = bag;
		cabinet.caseShadow = Obj("CaseShadow").AddComponent<SpriteRenderer>();
		cabinet.phonesAnimator = phone;
		cabinet.peppasAnimator = peppa;
		cabinet.camerasAnimator = cameras;

		CabinetRang rang = Obj("Rangs").AddComponent<CabinetRang>();
		rang.rangs = new GameObject[8];
		for (int i = 0; i < rang.rangs.Length; i++)
		{
			rang.rangs[i] = Obj("Rang" + i, rang.transform);
			rang.rangs[i].SetActive(false);
		}

		Obj("Back").AddComponent<SwitchBackToScene>().target_scene = Scenes.MainMenu;
	}
}
