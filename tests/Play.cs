// Shared test helper: a fresh game on the one global engine (tests run one at a time), with PlayerPrefs in a temp file.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	// Resets the engine, registers the builders (then runs setup), loads scene and runs the frame that builds it.
	public static void Start(string scene = "InitScene", Action setup = null)
	{
		Engine.Reset();
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");
		File.Delete(PlayerPrefs.path);
		Game.Register();
		setup?.Invoke();
		SceneManager.LoadScene(scene);
		Engine.Frame();
	}

	// Runs frames until done() holds or seconds have passed; tells whether it held.
	public static bool Until(Func<bool> done, float seconds = 10)
	{
		for (float t = 0; t < seconds; t += Engine.FrameTime)
		{
			if (done()) return true;
			Engine.Frame();
		}
		return done();
	}
}
