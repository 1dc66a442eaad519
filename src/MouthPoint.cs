using UnityEngine;

public class MouthPoint : MonoBehaviour {
	public static Vector3 pos;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Kept static so other code can read it without a reference. With several instances, the
		// last update wins.
		pos = gameObject.transform.position;
	}
}
