/*
 * Plain variant of the plaster tool. On a drag over a Plaster-tagged target, it shows the target,
 * disables its collider, scales it to 1 and destroys one Cut-tagged object. It has no reload, no
 * count of cuts and no audio Release before the pickup sound.
 */
using DG.Tweening;
using UnityEngine;

public class PlasterCut : MonoBehaviour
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
		if (MouseDrag.isDrag == true)
		{
            if (isTake == false)
            {
                AudioController.PlaySound("hp-20");
                isTake = true;
            }
			hit = Physics2D.Raycast(transform.position, Vector2.zero, 100f);

			if (hit.collider != null && hit.transform.tag == "Plaster")
			{
				hit.transform.GetComponent<SpriteRenderer>().enabled = true;
				hit.collider.enabled = false;
				plaster = true;
				Destroy(GameObject.FindGameObjectWithTag("Cut"));
				hit.transform.DOScale(1f, 2f);
			}
		}
	}
}
