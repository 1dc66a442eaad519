using UnityEngine;

public class ThermometerPosSetT : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Snaps to MouthPoint.pos every frame, so this object follows it exactly.
        gameObject.transform.position = MouthPoint.pos;
    }
}
