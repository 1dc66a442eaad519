/*
 * Lets a dragged stapler place staples on objects tagged Scobie. Each hit shows the staple sprite
 * and disables the collider so it counts once. It also raises countScobie and sets the flags read
 * by the audio, cut and patient code, and the stapler slides to x = 15 when enough staples are
 * placed.
 */
using UnityEngine;
using DG.Tweening;

public class Stapler : MonoBehaviour
{

    public GameObject pointHit;

    RaycastHit2D hit;

    bool isTake;

    public Animator anim;

    public bool stapler;

    public int countScobie;

    bool isScobie;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (countScobie >= Cuts.listSize){
            transform.DOMoveX(15, 1, false);
            stapler = true;
        }
        else
        {
            // While fewer staples than Cuts.listSize are placed, that shared count is set to 10
            // and the stapler finishes at 4 staples.
            Cuts.listSize = 10;
            if (countScobie >= 4)
            {
                transform.DOMoveX(15, 1, false);
                stapler = true;
            }

        }

        if (MouseDrag.isDrag)
        {
            if (!isTake) {
                AudioController.Release();
                AudioController.PlaySound("hp-19");
                isTake = true;
            }
            
            // The probe uses pointHit's position; hitting any other tag stops the animation.
            hit = Physics2D.Raycast(pointHit.transform.position, Vector2.zero, 100);

            if (hit.collider != null)
            {
                if (hit.transform.tag == "Scobie")
                {
                    AudioManagerAmbulance.isStapler = true;
                    Cuts.isScale = true;
                    countScobie++;
                    anim.SetBool("isPlay", true);
                    hit.transform.GetComponent<SpriteRenderer>().enabled = true;
                    hit.collider.enabled = false;
                    AnimPatient.isPain = true;

                }
                else {
                    anim.SetBool("isPlay", false);
                }
            }
        }
    }
}
