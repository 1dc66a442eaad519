using UnityEngine;

public class CameraFollow : MonoBehaviour {

    public GameObject target;
    public static float camXOffset = 3f;

    // Use this for initialization
    void Start()
    {
        // The offset keeps the car left of centre. With a size of 4, the camera leads the car by 3
        // units.
        camXOffset = Camera.main.orthographicSize - 1;
    }

    // Update is called once per frame
    void Update()
    {        
        transform.position = new Vector3( target.transform.position.x + camXOffset, transform.position.y, -10); //камера двигается по X на camXOffset
    }
}
