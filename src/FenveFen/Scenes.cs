namespace FenveFen
{
	/// <summary>
	/// One member a scene. SceneLoader loads a member by its name and parses the active scene's
	/// name back, so each name must match its scene's.
	/// </summary>
	public enum Scenes
	{
		InitScene,
		OBTAVEL_Splash,
		Push,
		MainMenu,
		Cabinet,
		Accident,
		Road,
		Corridor,
		Lift,
		Ambulance,
		Sample
	}
}
