using UnityEngine;
namespace Road {
	public class Obstacle : MonoBehaviour {
		// Use this for initialization
		void Start () {
			
		}
		
		// Update is called once per frame
		void Update () {
			
		}

		void OnCollisionEnter2D(Collision2D coll) {			
			if(coll.transform.tag == "Car") {
				// The object is deactivated rather than destroyed, so SetActive(true) can bring it
				// back.
				gameObject.SetActive(false);
			}
		}
	}
}
