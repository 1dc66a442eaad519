/*
 * While MouseDrag.isDrag is set, a point raycast at this object finds a Pill-tagged collider; on a
 * hit it disables that collider and raises the pill, AudioManagerAmbulance.isPill and
 * AnimPatient.isAlleviation flags.
 */
using UnityEngine;

public class Pill : MonoBehaviour
{
    RaycastHit2D hit;
    public bool pill;
    private bool isTake;

	void Start ()
    {
    }
	
	void Update ()
    {
        if (MouseDrag.isDrag == true)
        {
            hit = Physics2D.Raycast(transform.position, Vector2.zero, 100f);

            if (hit.collider != null && hit.transform.tag == "Pill")
            {
                AudioManagerAmbulance.isPill = true;
                hit.collider.enabled = false;
                pill = true;
                AnimPatient.isAlleviation = true;
            }
        }
    }
}
