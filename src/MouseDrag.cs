/*
 * Lets the player drag this object with the mouse and slides it back to point on release. It
 * shares its state through static flags: isDrag while held, isBack while returning, isCardio when
 * not held, and isStay, which other code sets to freeze dragging.
 */
using UnityEngine;

public class MouseDrag : MonoBehaviour {
	
	public Transform point;

	float positionLerp;
	float backLerp;
	public static bool isBack; 
	public static bool isDrag; 
	public static bool isCardio; 
	float sizeIncrement;
	public static bool isStay;
	void Start () {
		isCardio = true;
    }
	
	void Update () {
		
		if(isBack&&point!=null) {
			// backLerp reaches 1 after 0.6 s, but each lerp starts from the current position, so
			// the object eases in and keeps following point.
			backLerp += Time.deltaTime/0.6f;
			gameObject.transform.position = new Vector2(Mathf.Lerp(transform.position.x, point.position.x, backLerp), Mathf.Lerp(transform.position.y, point.position.y, backLerp));
			
		}
	}

	void OnMouseDrag() {
        if (isStay==false) {
			isBack = false;
			backLerp = 0; 
			// Over the first 0.6 s of a drag, the object's offset to the left of the cursor grows
			// from 0 to 1 unit; it then stays at 1 because Mathf.Lerp clamps.
			positionLerp += Time.deltaTime/0.6f;
            gameObject.transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x - Mathf.Lerp(0, 1, positionLerp), Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
			isCardio = false;
			isDrag = true;
			
			sizeIncrement += Time.deltaTime/0.6f;
		}
	}

	void OnMouseUp() {
		if(isStay==false) {
			sizeIncrement = 0;
			isDrag = false;
			isCardio = true;
			positionLerp = 0;
			isBack = true;
		}
	}


}
