using UnityEngine;

public class Waypoint : MonoBehaviour
{
    /// <summary>
    /// Set by Scaner once this fracture is counted, so it is never counted again.
    /// </summary>
    public bool isActive;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
