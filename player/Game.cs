// The program's start: registers the scene builders, loads InitScene, then plays the commands read on standard input.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
	// Every scene the game reaches, by name, with the builder that makes its objects (one line each).
	public static void Register()
	{
		Engine.Builders["InitScene"] = InitScene.Build;
		Engine.Builders["OBTAVEL_Splash"] = SplashScene.Build;
		Engine.Builders["MainMenu"] = MainMenuScene.Build;
		Engine.Builders["Cabinet"] = CabinetScene.Build;
		Engine.Builders["Corridor"] = CorridorScene.Build;
		Engine.Builders["Lift"] = LiftScene.Build;
		Engine.Builders["Ambulance"] = AmbulanceScene.Build;
		Engine.Builders["Road"] = RoadScene.Build;
		Engine.Builders["Accident"] = AccidentScene.Build;
	}

	public static void Main()
	{
		Register();
		SceneManager.LoadScene("InitScene");
		Engine.Frame(); // the first frame builds InitScene, so the start shows even with no command
		string line;
		while ((line = Console.ReadLine()) != null && Commands.Run(line)) { }
		Engine.Quit();
	}
}
