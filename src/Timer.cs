/*
 * Runs a 40-second countdown beside a radial fill and a rotating arrow. Both pause while
 * CarController.isCrash is set, and the countdown and distance bar stop once RoadCreator.isWin is
 * set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

	public static float timer;
	public Image fillingPanel;

	public Image fillinTimer;
	public RectTransform arrow;

	public static float progress;
	public static float rate;

	// Use this for initialization
	void Start () {
		timer = 40;
        StartCoroutine(RadialProgress());
	}
	
	// Update is called once per frame
	void Update () {
		if(!RoadCreator.isWin)
        {
            if(!CarController.isCrash)
            {
                timer -= Time.deltaTime;
            }
            
		    fillingPanel.fillAmount = CarController.curDistance;
        }
	}

	IEnumerator RadialProgress() 
	{
		// rate is read once. With timer at 40 it is 0.025 per second, so at 10 s progress is 0.25
		// and the arrow sits at -90 degrees.
		rate = 1/timer;

		progress = 0;
        while (progress < 1)
        {
            if (!CarController.isCrash)
            {
                progress += Time.deltaTime * rate;
                fillinTimer.fillAmount = progress;
                float arrowAngle = -(360 * progress);
                arrow.transform.localRotation = Quaternion.Euler(0, 0, arrowAngle);
            }

            
            yield return 0;
        }
    }
}
