/*
 * Removes splinters while the tool is dragged, using a point raycast from pointHit. Holding the
 * tool on one Chip for just over `time` seconds slides that chip away, counts it, and sends the
 * tool back through MouseDrag.isBack. Once countChips reaches Splinters.listSize, the pincers
 * slide off and set pincers. The pickup sound plays once per instance.
 */
using DG.Tweening;
using UnityEngine;

public class Pincers : MonoBehaviour
{
	public GameObject pointHit;
	RaycastHit2D hit;
	bool isTake;
	public Animator anim;
	float timerCount;
	float time = 0.1f;
	public bool pincers;
	public int countChips;
	bool isPincers = true;

	void Start ()
    {
    }
	
	void Update ()
    {
		// If Splinters.listSize is 0, this holds from the first frame on.
		if (countChips >= Splinters.listSize)
		{
			transform.DOMoveX(15, 1, true);
			pincers = true; 
		}

		if (MouseDrag.isDrag == true)
		{
            if (isTake == false)
            {
                AudioController.Release();
                AudioController.PlaySound("hp-17");
                isTake = true;
            }
			hit = Physics2D.Raycast(pointHit.transform.position, Vector2.zero, 100f);

			if (hit.collider != null)
			{
				if (hit.transform.tag == "Chip")
				{
					anim.SetBool("isPlay", true);
					AnimPatient.isPain = true;

					// isPincers lets isChip be raised once per chip; it is rearmed when a chip
					// comes off.
					if (isPincers)
					{
						AudioManagerAmbulance.isChip = true;
						isPincers = false;
					}

					// The chip wobbles: the quaternion's z swings between -0.1 and 0.1 as time
					// passes.
					hit.transform.rotation = new Quaternion(0, 0, PingPong(Time.time, -0.1f, 0.1f), 1f);

					// The timer grows only while the ray stays on a chip and resets when it lands
					// on anything else, so the tool must rest on one chip for roughly a tenth of a
					// second without a break.
					if (timerCount <= time)
						timerCount += Time.deltaTime;
					else
					{
						hit.transform.DOMoveX(15, 2, true);
						// The chip slides off slowly, so it must not count again on the way.
						hit.collider.enabled = false;
						countChips++;
						timerCount = 0f;
						MouseDrag.isBack = true;
						isPincers = true;
					}
				}

				else
				{
					anim.SetBool("isPlay", false);
					timerCount = 0f;
				}
			}
		}
	}

	/// <summary>
	/// Maps Mathf.PingPong onto [min, max]; for -0.1 to 0.1 it swings over a range of
	/// 0.2 from -0.1.
	/// </summary>
	float PingPong(float t, float min, float max)
	{
		return Mathf.PingPong(t, max - min) + min;
	}
}
