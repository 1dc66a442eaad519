/*
 * Shows one random cut with its plaster, then shrinks that cut's sprite width by 0.2 instantly
 * each time isScale is set, clearing the flag.
 */
using UnityEngine;
using DG.Tweening;

public class Cuts : MonoBehaviour
{
    public GameObject[] cuts, cutsSprite, plasters;
    public int digit;
    public static bool isScale;
    public static int listSize;
    float scaleX = 1;
    
    // Use this for initialization
    void Start()
    {
        isScale = false;

        // plasters and cutsSprite are indexed with the same digit, so each needs at least
        // cuts.Length entries.
        digit = Random.Range(0, cuts.Length);
        cuts[digit].SetActive(true);
        plasters[digit].SetActive(true);

        listSize = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (isScale)
        {
            scaleX -= 0.2f;
            cutsSprite[digit].transform.DOScaleX(scaleX, 0);
            isScale = false;
        }
    }
}
