using UnityEngine;

/// <summary>
/// On Peppa in the corridor and lift scenes.
/// </summary>
public class PeppasControllerCorridor : MonoBehaviour
{
    public static PeppasControllerCorridor Instance;

    /// <summary>
    /// The point InputController measures taps from.
    /// </summary>
    public Transform PositionController;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Draws Peppa at that line's sorting order. A larger line is nearer the front, so she passes
    /// in front of what stands on smaller lines and behind what stands on larger ones.
    /// </summary>
    public void SetLineLayer(int line)
    {
        foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>(true))
        {
            sprite.sortingOrder = line;
        }
    }
}
