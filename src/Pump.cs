/*
 * Runs the tyre-pump step on the road. While CarController.isCrash is true, it pops the pump in,
 * zooms the camera from orthographic size 4 to 2 over `duration` seconds, centres the camera at y
 * 0 and raises isActive. When there is no crash, it puts the camera at y -0.4 and resets the zoom
 * progress and the hide flag. Clicks on the Pump collider play an animation and a sound, and
 * BackToPump counts them; after the fourth the pump shrinks away. Start resets the statics on
 * every load.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Pump : MonoBehaviour
{
	public Animator anim;
	RaycastHit2D hit;
    public GameObject car;
    public static int countTaps;
    float sizeIncrement;
    float duration = 1.0f;
    float sizeDecrement;
    bool isTap;
    public static bool isActive;
    bool isPumpHide;
	void Start ()
    {
        isTap = true;
        isActive = false;
        countTaps = 0;
    }
	
	void Update ()
    {
        // Set after the fourth counted tap and cleared in every frame without a crash.
        if (isPumpHide == true)
            transform.DOScale(0f, 0.2f);

        if (CarController.isCrash == true)
        {
            transform.DOScale(1, 0.2f);
            CameraFollow.camXOffset = 0;
            // Lerp clamps its t to 1. With duration 1 at 60 fps, t reaches 0.5 after 30 frames,
            // which gives size 3; from one second on the size stays 2.
            sizeIncrement += Time.deltaTime / duration;
            Camera.main.orthographicSize = Mathf.Lerp(4, 2, sizeIncrement);
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, 0, -10f);

            isActive = true;
            // A new Show starts on every crash frame, so the pump keeps being placed at the car's
            // x + 1.7, two seconds behind the car.
            StartCoroutine(Show());
        }

        else
        {
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, -0.4f, -10f);
            sizeIncrement = 0;
            isActive = false;
            isPumpHide = false;
        }

        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        hit = Physics2D.Raycast(mousePos, Vector2.zero);
        // isTap blocks new clicks until BackToPump finishes, about 0.6 s after a click.
        if (isTap == true)
        {
            if (Input.GetMouseButtonDown(0) && hit.collider != null && hit.transform.tag == "Pump")
            {
                isTap = false;
                anim.SetBool("isPlay", true);
                AudioController.PlaySound("Nasos");
                StartCoroutine(BackToPump());
            }
        }
    }

    IEnumerator Show()
    {
        yield return new WaitForSeconds(2f);
        transform.position = new Vector2(car.transform.position.x + 1.7f, 0.46f);
    }

    IEnumerator BackToPump()
    {
        yield return new WaitForSeconds(0.4f);
        anim.SetBool("isPlay", false);
        yield return new WaitForSeconds(0.2f);
        // Static, so other scripts can read the count; a count of 4 or more sets isPumpHide.
        countTaps++;
        if (countTaps >= 4)
            isPumpHide = true;

        isTap = true;
    }
}
