using UnityEngine;

public static class GameSettings
{
    const string SOUNDS_KEY = "SoundsEnabled";

    /// <summary>
    /// Saved as 1 or 0; on until something saves it off.
    /// </summary>
    public static bool IsSoundsEnabled()
    {
        return PlayerPrefs.GetInt(SOUNDS_KEY, 1) != 0;
    }
}
