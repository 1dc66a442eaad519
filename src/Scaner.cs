/*
 * Drives a draggable scanner tool that finds fractures. While MouseDrag.isDrag is set, Update
 * shows the green light and probes the point under the tool every frame. Each Fracture-tagged
 * object whose Waypoint is not yet active plays its particles, is marked active and raises
 * countFracture. Once countFracture reaches Fractures.listSize, the tool slides away and sets
 * Fractures.isGips. OnMouseDrag moves the tool and its camera with the pointer and turns on two
 * camera filters, and OnMouseUp turns them off.
 */
using UnityEngine;
using DG.Tweening;

public class Scaner : MonoBehaviour
{
    AudioSource sourceAudio;

    public RenderTexture MiniMapTexture;
    public Material MiniMapMaterial;

    public MeshRenderer mesh;
    public Camera cam;

    public GameObject redLight;
    public GameObject greenLight;

    /// <summary>
    /// Makes the first-fracture reaction (pain flag and optional sound) happen only once.
    /// </summary>
    bool isFracture = true;
    bool isPlaySound = true;

    public GameObject glass;

    /// <summary>
    /// Makes the pick-up sound play only on the first frame of dragging.
    /// </summary>
    bool isTake;

    RaycastHit2D hit;

    public int countFracture;
    public bool scaner;

    public CircleCollider2D[] circle;

    RaycastHit2D[] r;

    private void Awake()
    {
        mesh.sortingLayerName = "Inventar";
        mesh.sortingOrder = 100;
    }

    // Use this for initialization
    void Start()
    {
        sourceAudio = GetComponent<AudioSource>();

        redLight.SetActive(true);
        greenLight.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {

        if (GameSettings.IsSoundsEnabled())
        {
            sourceAudio.mute = false;
        }
        else
        {
            sourceAudio.mute = true;
        }


        // When every fracture has been scanned, the tool tweens to x = 15 over one second and both
        // completion flags are set.
        if (countFracture >= Fractures.listSize)
        {
            transform.DOMoveX(15, 1, false);
            scaner = true;
            Fractures.isGips  = true;
        }

        if (MouseDrag.isDrag)
        {
            redLight.SetActive (false);
            greenLight.SetActive (true);

            if (!isTake) {
                AudioController.Release ();
                AudioController.PlaySound ("hp-26");
                isTake = true;
            }

            hit = Physics2D.Raycast(transform.position, Vector2.zero, 100);

            // A zero-direction raycast only hits a collider at the tool's position. The Waypoint
            // flag makes each fracture count once.
            if (hit.collider != null && hit.transform.tag == "Fracture"  && !hit.transform.GetComponent<Waypoint>().isActive)
            {
                if (isFracture) {
                    AnimPatient.isPain = true;
                   
                    // The extra sound is skipped when there is only one fracture.
                    if (Fractures.listSize > 1) {
                        AudioController.Release();
                        AudioController.PlaySound("hp-27");
                    }
                    isFracture = false;
                }

                countFracture++;
                hit.transform.GetComponent<ParticleSystem>().Play ();
                hit.transform.GetComponent<Waypoint>().isActive = true;
            }

         
        } else
        {
            redLight.SetActive(true);
            greenLight.SetActive(false);
        }

    }


    void OnMouseDrag()
    {


        if (isPlaySound)
        {
            sourceAudio.Play();
            isPlaySound = false;
        }

        // The tool sits 2.4 units left of the pointer, and the camera takes the same x and y at z
        // = -10.
        cam.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x-2.4f, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, -10);
        gameObject.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x-2.4f, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, -5);

        cam.GetComponent<CameraFilterPack_TV_Chromatical>().enabled = true;
        cam.GetComponent<CameraFilterPack_TV_Distorted>().enabled = true;
        cam.transform.position = new Vector3(cam.transform.position.x, cam.transform.position.y, -10);



    }

    void OnMouseUp()
    {
        sourceAudio.Stop();
        isPlaySound = true;

        cam.GetComponent<CameraFilterPack_TV_Chromatical>().enabled = false;
        cam.GetComponent<CameraFilterPack_TV_Distorted>().enabled = false;
        // Releasing puts the camera at z = 10, while a drag keeps it at z = -10.
        cam.transform.position = new Vector3(cam.transform.position.x, cam.transform.position.y, 10);
        
    }
}
