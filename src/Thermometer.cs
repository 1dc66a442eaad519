/*
 * Handles a dragged thermometer. While MouseDrag.isDrag is set, it probes its own position. On
 * touching a Mouse-tagged object, it shows the thermometer sprite, disables that collider, starts
 * the animation and sets the audio flag, and the first contact also sets thermometer and starts
 * StartSound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Thermometer : MonoBehaviour
{

    RaycastHit2D hit;

    public bool thermometer;

    bool isTake;

    public Animator anim;

    bool isTemperature;

    public GameObject thermometerMouse;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (MouseDrag.isDrag)
        {

            if (!isTake) {
                AudioController.Release();
                AudioController.PlaySound("hp-22");
                isTake = true;
            }   

            hit = Physics2D.Raycast(transform.position, Vector2.zero, 100);

            if (hit.collider != null )
            {


                if (hit.transform.tag == "Mouse") {
                    AudioManagerAmbulance.isThermometer = true;
                    thermometerMouse.GetComponent<SpriteRenderer>().enabled = true;
                    hit.collider.enabled = false;
                    anim.SetBool("isPlay", true);

                    // isTemperature limits StartSound to one run.
                    if (!isTemperature)
                    {
                        thermometer = true;
                        StartCoroutine(StartSound());
                        isTemperature = true;
                    }
                } 
                
            }
        }
    }


    /// <summary>
    /// Waits 2.5 seconds, then plays the follow-up sound, stops the animation and hides the sprite
    /// object.
    /// </summary>
    IEnumerator StartSound() {
        yield return new WaitForSeconds(2.5f);
        AudioController.Release();
        AudioController.PlaySound("hp-23");
        anim.SetBool("isPlay", false);
        thermometerMouse.SetActive(false);
        
        
    }
}
