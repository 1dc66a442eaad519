/*
 * Drives a draggable cast piece. While a drag is active, it raycasts at its own position. When it
 * lands on an object tagged Gips, it reveals that object's sprite, disables its collider, sets
 * shared static flags on Fractures, AnimPatient and AudioManagerAmbulance, and counts one
 * application. After each hit a coroutine hides the piece for one second and then restores it at
 * point. Once the count reaches Fractures.listSize, the piece slides to x = 15 and gips is set.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Gips : MonoBehaviour
{
    public Transform point;
    RaycastHit2D hit;

    public int countGips;  
    private bool isTake;
    private bool isPlaySound = true;
    public bool gips = false;

    void Start()
    {
        
    }

    void Update()
    {
        if (countGips >= Fractures.listSize)
        {          
            transform.DOMoveX(15, 1f);
            gips = true;
            Fractures.listSize = 0;
        }
        if (MouseDrag.isDrag)
        {
            // isTake is never cleared here, so the delayed sound is queued once per component
            // lifetime.
            if(!isTake)
            {
                StartCoroutine(StartSound());
                isTake = true;
            }
            // A zero direction turns the ray into a point test that reports the 2D collider under
            // the dragged piece.
            hit = Physics2D.Raycast(transform.position, Vector2.zero, 100f);
            if (hit.collider != null)
            {
                if(hit.transform.tag == "Gips")
                {
                    if(isPlaySound) 
                    {
                        isPlaySound = false;
                    }
                    AudioManagerAmbulance.isGips = true;
                    AnimPatient.isPain = true;
                    hit.transform.GetComponent<SpriteRenderer>().enabled = true;                    
                    Fractures.isWeypoints = true;
                    Fractures.hitName = hit.transform.name;
                    // Disabling the collider stops the same target from being counted again on
                    // later frames of the same drag.
                    hit.collider.enabled = false;
                    countGips++;
                    StartCoroutine(GipsReload());
                }
                // Any collider that is hit, tagged or not, is scaled over two seconds to a size
                // picked by the accident name.
                if (AccidentChooise.accidentName == "PigAmbulance")
                {
                    hit.transform.DOScale(0.5f, 2f);
                }
                else if (AccidentChooise.accidentName == "PumaAmbulance")
                {
                    hit.transform.DOScale(1f, 2f);
                }
                else
                {
                    hit.transform.DOScale(0.4f, 2f);
                }
            }
        }
    }
    IEnumerator StartSound()
    {
        yield return new WaitForSeconds(AudioController.soundsLangthOne);
        AudioController.Release();
        AudioController.PlaySound("hp-16");
    }
    IEnumerator GipsReload()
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
