/*
 * Shows a random subset of wound spots with their matching plasters. It draws sizeSpot random
 * indices, sorts them and removes duplicates, then activates the spot and plaster at each index
 * and publishes the resulting count in listSize.
 */
using DG.Tweening;
using FenveFen;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Abrasion : MonoBehaviour
{
    public GameObject[] spot;
    public GameObject[] plaster;

    public List<int> list = new List<int>();

    private int sizeSpot = 2;

    public static int listSize;

    void Awake()
    {
       
    }

    void Start()
    {
        for (int i = 0; i < sizeSpot; i++)
        {
            int rn = Random.Range(0, spot.Length);
            list.Add(rn);
        }

        list.Sort();

        // Sorting puts equal draws side by side; for example, draws 3 and 3 leave one entry, so
        // listSize becomes 1.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] == list[i + 1])
                list.RemoveAt(i + 1);
            else
                i++;
        }

        for (int i = 0; i < list.Count; i++)
        {
            spot[list[i]].SetActive(true);
            plaster[list[i]].SetActive(true);
        }

        listSize = list.Count;
    }

    void Update()
    {
        
    }
}
