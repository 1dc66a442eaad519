// Accident: AccidentChooise puts the camera at the patient's place and drives the ambulance in from 10 units left.
using UnityEngine;
using static Build;

public static class AccidentScene
{
	public static void Build()
	{
		MainCamera();
		GameObject car = Obj("Car", null, -10, -1.5f);
		AccidentChooise ac = Obj("AccidentChooise").AddComponent<AccidentChooise>();
		ac.car = car;
		ac.animCar = car.AddComponent<Animator>();
	}
}
