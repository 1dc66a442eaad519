/*
 * Puts one plaster on each abrasion. Each drag hit on a PlasterIodline target counts up, shows the
 * target's sprite, hides its first child, disables its collider and scales it up, while
 * PlasterReload hides the tool for a second and returns it to point. When countPlaster reaches
 * Abrasion.listSize, the tool slides off, sets plaster and zeroes Abrasion.listSize.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class PlasterIodine : MonoBehaviour
{
	public Transform point;
	RaycastHit2D hit;
	public bool plaster;
	int countPlaster;
	private bool isTake;
	void Start ()
    {
    }
	
	void Update ()
	{
		// After Abrasion.listSize is zeroed here, any count meets the test, so this block runs on
		// every later frame.
		if (countPlaster >= Abrasion.listSize)
		{
			transform.DOMoveX(15, 1, true);
			plaster = true;
			Abrasion.listSize = 0;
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

			if (hit.collider != null && hit.transform.tag == "PlasterIodline")
			{
				AudioManagerAmbulance.isPlasterIodline = true;
				countPlaster++;
				hit.transform.GetComponent<SpriteRenderer>().enabled = true;
				// GetChild(0) requires each PlasterIodline target to have at least one child.
				hit.transform.GetChild(0).gameObject.SetActive(false);
				hit.collider.enabled = false;
				StartCoroutine(PlasterReload());
				// For the PumaAmbulance patient the plaster grows to scale 2; for every other
				// patient it grows to 1.
				if (AccidentChooise.accidentName == "PumaAmbulance")
				{
					hit.transform.DOScale(2f, 2f);
				}

				else
				{
					hit.transform.DOScale(1f, 2f);
				}
			}
		}
	}
	IEnumerator PlasterReload()
	{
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
