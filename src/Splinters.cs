/*
 * Draws sizeChip random indices into chips at start, drops a duplicate, activates the chip and
 * convex objects at each remaining index and stores the count in listSize.
 */
using System.Collections.Generic;
using UnityEngine;

public class Splinters : MonoBehaviour
{
    public GameObject[] chips;
    public GameObject[] convex;
    public static int listSize;
    int sizeChip = 2;
    public List<int> list = new List<int>();
    // Use this for initialization
    void Start()
    {

        for (int j = 0; j < sizeChip; j++)
        {
            int number = UnityEngine.Random.Range(0, chips.Length);
            list.Add(number);

        }

        list.Sort();
        // With sizeChip at 2 the sorted list has two entries. Equal values leave one entry after
        // RemoveAt; otherwise the extra i++ ends the loop, so one or two distinct indices remain.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] == list[i + 1])
            {
                list.RemoveAt(i + 1);
            }
            else
            {
                i++;
            }
        }

        for (int i = 0; i < list.Count; i++)
        {
            chips[list[i]].SetActive(true);
            convex[list[i]].SetActive(true);

        }
        listSize = list.Count;
    }

    // Update is called once per frame
    void Update()
    {


    }
}
