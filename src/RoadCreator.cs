/*
 * Keeps a fixed pool of road segments for an endless road. Start instantiates amountRoad copies
 * under this object, each 14.22 units further along x. On every frame, any segment that has passed
 * left of pointDestroy jumps 42.66 forward and its items and bonuses are rebuilt. While isPump or
 * isWin is set, every segment's items and bonuses are hidden on every frame; Start resets both
 * statics.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadCreator : MonoBehaviour
{
    public GameObject pointDestroy;
    public GameObject road;
    public List<GameObject> listRoad;
    /// <summary>
    /// The jump in Road is 42.66 = 3 × 14.22, three segment widths, so the spacing stays even when
    /// the pool holds three segments.
    /// </summary>
    public int amountRoad = 2;
    public static bool isPump;
    public static bool isWin = false;

    void Start()
    {
        isWin = false;
        isPump = false;
        listRoad = new List<GameObject>();
        for (int i = 0; i < amountRoad; i++)
        {
            GameObject roadSpawn = Instantiate(road);
            // Passing false keeps the prefab's local position relative to this object instead of
            // its world position.
            roadSpawn.transform.SetParent(gameObject.transform, false);
            roadSpawn.SetActive(false);
            listRoad.Add(roadSpawn);
        }

        for (int i = 0; i < listRoad.Count; i++)
        {
            listRoad[i].SetActive(true);
            // Segment i moves i × 14.22 along x: 0, 14.22, 28.44 and so on.
            listRoad[i].transform.position += new Vector3(i * 14.22f, 0f, 0f);
        }
    }

    void Update()
    {
        Road();
    }

    void Arrow()
    {

    }

    void Road()
    {
        for (int i = 0; i < listRoad.Count; i++)
        {
            // Both flags have the same effect: the items and bonuses of every segment are hidden
            // again on every frame.
            if (isPump == true)
            {
                listRoad[i].GetComponent<ItemsCreator>().Hide();
                listRoad[i].GetComponent<BonusTime>().Hide();
            }
            if (isWin == true)
            {
                listRoad[i].GetComponent<ItemsCreator>().Hide();
                listRoad[i].GetComponent<BonusTime>().Hide();
            }

            // A recycled segment is cleared with Hide before Create and ListCreate rebuild its
            // contents at the new position.
            if (listRoad[i].transform.position.x < pointDestroy.transform.position.x)
            {
                listRoad[i].SetActive(true);
                listRoad[i].transform.position += new Vector3(42.66f, 0f, 0f);
                listRoad[i].GetComponent<ItemsCreator>().Hide();
                listRoad[i].GetComponent<BonusTime>().Hide();
                listRoad[i].GetComponent<ItemsCreator>().Create();
                listRoad[i].GetComponent<BonusTime>().Create();
                listRoad[i].GetComponent<ItemsCreator>().ListCreate();
            }
        }
    }
}
