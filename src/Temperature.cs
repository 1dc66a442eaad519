using UnityEngine;

public class Temperature : MonoBehaviour
{

    public SpriteRenderer head;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        head.color = new Color(1f, 1f, 1f, PingPong(Time.time, 0.2f, 0.6f));
    }

    float PingPong(float t, float min, float max)
    {
        // Shifts PingPong into [min, max]. With 0.2 and 0.6, alpha swings from 0.2 to 0.6 and back
        // every 0.8 s.
        return Mathf.PingPong(t, max - min) + min;
    }
}
