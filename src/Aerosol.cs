/*
 * Spray tool that treats "Convex" objects while it is dragged. Each frame it raycasts from
 * pointHit, fades the hit sprite's alpha, shows the progress in circleBar, and counts each sprite
 * that reaches zero alpha. It works with the drag logic through the static MouseDrag flags isDrag,
 * isStay and isBack, and it sets AnimPatient.isPain on the first hit. When countConvex reaches
 * Splinters.listSize, it slides away and raises aerosol, a flag that is read elsewhere.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Aerosol : MonoBehaviour {

    AudioSource sourceAudio;

    public Image circleBar;

    public GameObject pointHit;

    RaycastHit2D hit;

    public Animator anim;

    bool isAerosol = true;
    public int countConvex;

    public bool aerosol;

    bool isPlaySound = true;
    bool isTake;

    public ParticleSystem particle;
    bool isPlayParticle;

    Vector2 pos;

    /// <summary>
    /// Alpha drop per second of contact, so a fully opaque sprite fades out after 5 seconds.
    /// </summary>
    float speedAlpha = 0.2f;

    // Use this for initialization
    void Start () {
        sourceAudio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update () {
        if (GameSettings.IsSoundsEnabled())
        {
            sourceAudio.mute = false;
        }
        else
        {
            sourceAudio.mute = true;
        }

        // While isStay holds, the tool stays pinned just right of and below the last convex it
        // hit.
        if (MouseDrag.isStay)
            gameObject.transform.position = new Vector3(pos.x + 1, pos.y - 0.6f, -5);

        if (countConvex >= Splinters.listSize)
        {
            transform.DOMoveX(15, 1, true);
            aerosol = true;
            // Once listSize is reset to 0, the check above holds on every later frame.
            Splinters.listSize = 0;
        }

        circleBar.transform.position = new Vector2(gameObject.transform.position.x - 1, gameObject.transform.position.y);

        if (MouseDrag.isDrag)
        {
            // The pickup sound plays once, on the first frame of dragging.
            if (!isTake)
            {
                AudioController.Release();
                AudioController.PlaySound("hp-18");
                isTake = true;
            }
            hit = Physics2D.Raycast(pointHit.transform.position, Vector2.zero, 100);
            if (hit.collider != null)
            {
                if (hit.transform.tag == "Convex")
                {
                    if (isPlaySound)
                    {
                        sourceAudio.Play();
                        isPlaySound = false;
                    }
                    pos = hit.transform.position;
                    MouseDrag.isStay = true;
                    if (!isPlayParticle)
                    {
                        particle.Play();
                        isPlayParticle = true;
                    }
                    if (isAerosol)
                    {
                        AnimPatient.isPain = true;
                        isAerosol = false;
                    }
                    anim.SetBool("isPlay", true);
                    // Bar fill is the share already faded; for example, alpha 0.3 gives a fill of
                    // 0.7.
                    circleBar.fillAmount = 1 - hit.transform.GetComponent<SpriteRenderer>().color.a;
                    hit.transform.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, Time.deltaTime * speedAlpha);

                    if (hit.transform.GetComponent<SpriteRenderer>().color.a <= 0)
                    {
                        circleBar.fillAmount = 0;
                        countConvex++;
                        hit.transform.gameObject.SetActive(false);
                        MouseDrag.isStay = false;
                        // Clearing isStay unpins the tool, and isBack is set for the drag logic to
                        // read.
                        MouseDrag.isBack = true;
                        circleBar.fillAmount = 0;
                        particle.Stop();
                        anim.SetBool("isPlay", false);
                        isPlayParticle = false;
                    }
                }
                else
                {
                    circleBar.fillAmount = 0;
                    particle.Stop();
                    anim.SetBool("isPlay", false);
                    isPlayParticle = false;
                }
            }
            else
            {
                // When the ray hits no collider, the spray sound stops and is re-armed for the
                // next hit.
                sourceAudio.Stop();
                isPlaySound = true;
               
            }
        }
        else
        {
            particle.Stop();
            isPlayParticle = false;
        }
    }
}
