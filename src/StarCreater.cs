/*
 * Pools star objects: Start creates amoundItemsInRoad inactive copies under this object, Create
 * shows them all at random spots, and Hide deactivates them again.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarCreater : MonoBehaviour
{
    public GameObject star;

    public List<GameObject> listStar;
    float[] waypointY = new float[] { -1f, -1.8f, -2.7f, -3.5f };
    float[] waypointX = new float[] { -6, -4f, -2, 0, 2, 4, 6,};
    int amoundItemsInRoad = 10; // Количество объектов
    // Use this for initialization


    void Start()
    {
        for (int i = 0; i < amoundItemsInRoad; i++)
        {
            GameObject a = Instantiate(star);
            a.transform.SetParent(gameObject.transform, false);
            a.SetActive(false);
            listStar.Add(a);
        }


    }

    public void Create()
    {
        for (int i = 0; i < listStar.Count; i++)
        {
            listStar[i].SetActive(true);
            // Re-enables a collider that may have been switched off.
            if (listStar[i].GetComponent<CircleCollider2D>().isActiveAndEnabled == false)
            {
                listStar[i].GetComponent<CircleCollider2D>().enabled = true;
            }
            // X is this object's x plus one of seven offsets from -6 to 6, and y is one of four
            // fixed world values, so two stars can land on the same spot.
            listStar[i].transform.position = new Vector3(transform.position.x + waypointX[Random.Range(0, waypointX.Length)], waypointY[Random.Range(0, waypointY.Length)], 0);
        }
    }

    public void Hide()
    {
        for (int i = 0; i < listStar.Count; i++)
        {
            listStar[i].SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {


    }
}
