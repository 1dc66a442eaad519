/*
 * Drives an iodine applicator that the player drags over wound spots, reading drag state from the
 * static flags in MouseDrag. While its tip sits over a Spot collider, it pins itself beside the
 * spot and raises the spot sprite's alpha. Each spot that reaches 0.6 alpha is counted and
 * disabled, and the tool is sent back. Once the count reaches Abrasion.listSize, the tool slides
 * away and sets iodine.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Iodine : MonoBehaviour {
    private AudioSource sourceAudio; 

	public Animator animIodline;

	public GameObject iodlineCup;

	public Image circleBar; 

	public GameObject pointHit;

	private RaycastHit2D hit;

	public int countSpot;

	public bool iodine;

	bool isIodline = true; 
	bool isTake; 

	Vector2 pos;

	float speedAlpha = 0.2f;
	bool isPlaySound = true;
	// Use this for initialization
	void Start () {
        sourceAudio = GetComponent<AudioSource>();

    }
	
	// Update is called once per frame
	void Update () {

        if(GameSettings.IsSoundsEnabled()) {
            sourceAudio.mute = false;
        }
        else {
            sourceAudio.mute = true;
        }

        // isStay is set on the first Spot contact below, so the tool holds beside that spot while
        // filling it instead of following the mouse.
        if(MouseDrag.isStay) {
			gameObject.transform.position = new Vector2(pos.x+0.4f, pos.y-0.1f);
		}

		if(countSpot>=Abrasion.listSize) {
			transform.DOMoveX(15,1);
			iodine = true;
			iodlineCup.SetActive(false);
		}

		circleBar.transform.position = new Vector2(gameObject.transform.position.x - 1, gameObject.transform.position.y ); 
	
		if(MouseDrag.isDrag) {

			if(!isTake) {
                AudioController.Release();
                AudioController.PlaySound("hp-21");
                isTake = true;
			}

			// A zero direction makes the ray a point test at the tip's position.
			hit = Physics2D.Raycast(pointHit.transform.position, Vector2.zero, 100);
	
			if(hit.collider != null) {
			
				if(hit.transform.tag == "Spot") {

                    if(isPlaySound) {
                        sourceAudio.Play();
                        isPlaySound = false;
                    }

					animIodline.SetBool("isPlay", true);
					pos = hit.transform.position;
					MouseDrag.isStay = true;

				    // isIodline is never set back to true, so isPain is raised only on the first
				    // spot contact.
				    if(isIodline) {
						AnimPatient.isPain = true;
						isIodline = false ;
					}

					// The bar shows the alpha from before this frame's increase; at the 0.6
					// threshold, 0.6*1.7=1.02, which the Image clamps to a full bar.
					circleBar.fillAmount = hit.transform.GetComponent<SpriteRenderer>().color.a*1.7f;

                    // Alpha grows by 0.2 per second, so a spot that starts transparent needs 3
                    // seconds of contact.
                    hit.transform.GetComponent<SpriteRenderer>().color += new Color(0,0,0, Time.deltaTime*speedAlpha);
					if(hit.transform.GetComponent<SpriteRenderer>().color.a >= 0.6f) {
						countSpot++;
						// Disabling the collider keeps a finished spot from being hit and counted
						// again.
						hit.collider.enabled = false;
						hit.transform.GetChild(1).gameObject.SetActive(false);
						MouseDrag.isBack = true;
						MouseDrag.isStay = false;
						circleBar.fillAmount = 0;
						animIodline.SetBool("isPlay", false);
					}
				}
			
				else {
                    // This runs only when the tip is over some other collider, and it rearms the
                    // sound for the next Spot.
                    sourceAudio.Stop();
                    isPlaySound = true;

				}
			}	
		}
	}
}
