// OBTAVEL_Splash: the publisher's splash, a logo before a camera; SceneLoader moves on by itself.
using static Build;

public static class SplashScene
{
	public static void Build()
	{
		MainCamera();
		Obj("Logo");
	}
}
