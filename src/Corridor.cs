using DG.Tweening;
using FenveFen;
using UnityEngine;

/// <summary>
/// The corridor level. Peppa walks right at speed; swipes and taps move her between lines, and
/// once she passes end the ambulance scene loads.
/// </summary>
public class Corridor : MonoBehaviour
{
    public static Corridor Instance;

    /// <summary>
    /// The y of each line, from the back (top) line to the front one. A line's index is also its
    /// sorting order, so nearer lines draw in front.
    /// </summary>
    public float[] lines;
    public int line;
    public float speed = 2;
    public Transform end;

    bool isEnd;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        PeppasControllerCorridor.Instance.SetLineLayer(line);
    }

    void Update()
    {
        Transform peppa = PeppasControllerCorridor.Instance.transform;
        peppa.position += Vector3.right * speed * Time.deltaTime;

        // InputController holds a swipe for a single frame, so each swipe moves her once.
        if (InputController.SwipeState == SwipeStates.Up)
            LineControll(true);
        else if (InputController.SwipeState == SwipeStates.Down)
            LineControll(false);

        if (!isEnd && peppa.position.x >= end.position.x)
        {
            isEnd = true;
            SceneLoader.Instance.SwitchToScene(Scenes.Ambulance);
        }
    }

    /// <summary>
    /// Moves Peppa one line up or down, never past the first or last line.
    /// </summary>
    public void LineControll(bool up)
    {
        int next = Mathf.Clamp(up ? line - 1 : line + 1, 0, lines.Length - 1);
        if (next == line)
            return;

        line = next;
        PeppasControllerCorridor.Instance.transform.DOMoveY(lines[line], 0.2f);
        PeppasControllerCorridor.Instance.SetLineLayer(line);
    }
}
