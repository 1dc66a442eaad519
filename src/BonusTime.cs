/*
 * Keeps a small pool of bonus-timer objects under this object. Start instantiates them inactive,
 * Create shows each at a random lane position, Hide deactivates them, and Update sways the visible
 * ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class BonusTime : MonoBehaviour
{

    public GameObject timer;                                                            //префаб
    public List<GameObject> listTimer;                                                  //список

    /// <summary>
    /// Y values are absolute world heights, while X values are offsets from this object's x.
    /// </summary>
    private float[] waypointY = { -0.5f, -1.3f, -2.1f, -3 };
    private float[] waypointX = { -6f, -4f, -2f, 0, 2f, 4f, 6f };

    private int amoundItemsInRoad = 1;

    // Use this for initialization
    void Start()
    {
        for (int a = 0; a < amoundItemsInRoad; a++) //Заполняем список 
        {
            var b = Instantiate(timer);
            b.transform.SetParent(gameObject.transform, false);
            b.SetActive(false);
            listTimer.Add(b);
        }
    }

    public void Create() //Создание
    {
        for (int i = 0; i < listTimer.Count; i++)
        {
            listTimer[i].SetActive(true);
            // The collider is switched back on if it was off, so a reused timer can be hit again.
            if (!listTimer[i].GetComponent<CircleCollider2D>().isActiveAndEnabled)
            {
                listTimer[i].GetComponent<CircleCollider2D>().enabled = true;
            }
            // Example: with this object at x 10, picking index 4 and index 3 gives (12, -3).
            listTimer[i].transform.position = new Vector3(transform.position.x + waypointX[Random.Range(0, waypointX.Length)], waypointY[Random.Range(0, waypointY.Length)], 0);
        }
    }

    public void Hide() //Скрываем
    {
        for (int i = 0; i < listTimer.Count; i++)
        {
            listTimer[i].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < listTimer.Count; i++)
        {
            if (listTimer[i].activeSelf)
            {
                // PingPong keeps the angle between 0 and 30 degrees; at time 0.2 it is 20.
                listTimer[i].transform.rotation = Quaternion.Euler(0, 0, Mathf.PingPong(Time.time * 200, 30));
            }
        }
    }
}
