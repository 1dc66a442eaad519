/*
 * Covers cuts with a plaster tool. When the dragged tool touches a Plaster-tagged target, it shows
 * that target's sprite, disables its collider, scales it to 1 over 2 s, destroys one Cut-tagged
 * object and zeroes Cuts.listSize. PlasterReload then hides the tool for a second and returns it
 * to point. Whenever Cuts.listSize is 0, Update hides the tool and sets plaster.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Plaster : MonoBehaviour
{
	public Transform point;
	RaycastHit2D hit;
	public bool plaster;
	private bool isTake;
	void Start ()
    {
    }
	
	void Update ()
	{
		// A hit zeroes Cuts.listSize, so the next frame already takes this branch and turns off
		// the tool's renderer, collider and drag.
		if (Cuts.listSize == 0)
		{
			gameObject.GetComponent<SpriteRenderer>().enabled = false;
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
			gameObject.GetComponent<MouseDrag>().enabled = false;
			plaster = true;
			Cuts.listSize = 0;
		}

		if (MouseDrag.isDrag == true)
		{
            if (isTake == false)
            {
                AudioController.Release();
                AudioController.PlaySound("hp-20");
                isTake = true;
            }
			hit = Physics2D.Raycast(transform.position, Vector2.zero, 100f);

			if (hit.collider != null && hit.transform.tag == "Plaster")
			{
				AudioManagerAmbulance.isPlaster = true;
				hit.transform.GetComponent<SpriteRenderer>().enabled = true;
				hit.collider.enabled = false;
				plaster = true;
				// FindGameObjectWithTag returns one object, so each plaster removes only one
				// Cut-tagged object.
				Destroy(GameObject.FindGameObjectWithTag("Cut"));
				StartCoroutine(PlasterReload());
				hit.transform.DOScale(1f, 2f);
				Cuts.listSize = 0;
			}
		}
	}

	IEnumerator PlasterReload()
	{
		// The zero wait pushes the hiding to a later frame; the one-second pause that follows is
		// how long the tool stays away.
		yield return new WaitForSeconds(0f);

		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		gameObject.GetComponent<MouseDrag>().enabled = false;
		yield return new WaitForSeconds(1f);

		gameObject.GetComponent<SpriteRenderer>().enabled = true;
		gameObject.GetComponent<BoxCollider2D>().enabled = true;
		gameObject.GetComponent<MouseDrag>().enabled = true;
		gameObject.transform.position = point.position;
	}
}
