using UnityEngine;

public class CameraAspect : MonoBehaviour {
    
    void Awake()
    {
        // The aspect is truncated after multiplying by 100, so 4:3 gives 133 and 16:9 gives 177.
        // Other ratios keep the scene's camera size.
        int aspect = (int)(Camera.main.aspect * 100);
        if (aspect == 133 || aspect <= 140 && aspect >= 130) //соотношение 4 : 3
        {
            Camera.main.orthographicSize = 4.8f;
        }
        if (aspect == 177 || aspect < 180 && aspect > 170) //соотношение 16 : 9
        {
            Camera.main.orthographicSize = 4f;
        }        
    }

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
    }
}
