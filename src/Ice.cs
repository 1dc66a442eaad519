/*
 * Drives an ice pack the player drags onto injuries. While it is dragged and untagged, a raycast
 * at its position looks for an "Injury" object. Over one, the ice snaps to it and fills a progress
 * ring; a full ring hides that injury, counts it and sends the ice back. Once the count reaches
 * Injury.listSize, the pack slides away and sets ice.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Ice : MonoBehaviour {


	public int timeToComplete = 3;
	RaycastHit2D hit;
	private int countInjury = 0;
	public Image circleBar;
	private float speed = 0.2f;
	public bool ice = false;
	private bool isIce = true;
	private bool isTake = false;
	private bool isInjury = false;
	[SerializeField]
	private bool isSoundPlay  = true;
	private Vector2 pos;

	void Start () {
		circleBar.fillAmount = 0;
	}
	
	void Update () {
		Debug.Log ("Injury: " + Injury.listSize);
		if (MouseDrag.isStay) {
			gameObject.transform.position = new Vector3 (pos.x, pos.y, -5);
		}
		if(countInjury >= Injury.listSize){
			transform.DOMoveX(15, 1, true);
			ice = true;
			Injury.listSize = 0;
		}

		circleBar.transform.position = new Vector2(gameObject.transform.position.x - 1, gameObject.transform.position.y);
		
		if (MouseDrag.isDrag && gameObject.tag =="Untagged") {
			if(!isTake){
				AudioController.PlaySound("hp-24");
				isTake = true;
			}
			hit = 	Physics2D.Raycast(transform.position, Vector2.zero,100 );
			if(hit.collider != null){
			
				if(hit.transform.tag == "Injury"){
					if(isSoundPlay){
						AudioManagerAmbulance.isIce = true;
						isSoundPlay = false;
					}
					pos = hit.transform.position;
					MouseDrag.isStay = true;
					if(isIce){
						AnimPatient.isPain = true;
						isIce = false;
					}
					// At speed 0.2 per second the ring goes from 0 to full in 5 seconds of steady
					// contact; moving off the injury or letting go resets it to 0.
					circleBar.fillAmount += Time.deltaTime * speed;

					if (circleBar.fillAmount >= 1) {
						hit.transform.gameObject.SetActive(false);
						countInjury++;
						MouseDrag.isBack = true;
						MouseDrag.isStay = false;
					}
				}
				else{
					isSoundPlay = true;
					circleBar.fillAmount = 0;
				}
			}
		}
		else {
			circleBar.fillAmount = 0;
		}
	}
}
