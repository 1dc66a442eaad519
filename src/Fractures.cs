using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fracture disease. Each fracture is a scan target (tag "Fracture", with Waypoint and
/// ParticleSystem) for Scaner, and gips at the same index is its cast spot (tag "Gips") for Gips.
/// </summary>
public class Fractures : MonoBehaviour
{
    public GameObject[] fracture;
    public GameObject[] gips;

    public static int listSize;
    public static bool isGips;
    public static bool isWeypoints;
    public static string hitName;

    int sizeFracture = 2;
    List<int> list = new List<int>();

    void Start()
    {
        // Picks sizeFracture random indices; picks can repeat.
        if (fracture.Length > 0)
        {
            for (int i = 0; i < sizeFracture; i++)
            {
                list.Add(Random.Range(0, fracture.Length));
            }
        }

        // Sorting puts repeats side by side; walking back from the end drops them without
        // reading past the list.
        list.Sort();
        for (int i = list.Count - 1; i > 0; i--)
        {
            if (list[i] == list[i - 1])
            {
                list.RemoveAt(i);
            }
        }

        for (int i = 0; i < list.Count; i++)
        {
            fracture[list[i]].SetActive(true);
            gips[list[i]].SetActive(true);
            // The cast shows only once Gips reaches this spot.
            gips[list[i]].GetComponent<SpriteRenderer>().enabled = false;
        }

        listSize = list.Count;
    }
}
