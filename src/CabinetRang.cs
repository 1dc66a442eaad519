using FenveFen;
using UnityEngine;
using UnityEngine.UI;

public class CabinetRang : MonoBehaviour {
    public GameObject[] rangs; //Массив рангов, которые будут открываться  

    // Use this for initialization
    void Start () {
        for (int i = 0; i < rangs.Length; i++)
        {
            // Rank i is shown only when the saved "Rang_i" equals i. A missing key reads as 0, so
            // rank 0 is always shown.
            if (i == PlayerPrefs.GetInt("Rang_" + i))
            {
                rangs[i].SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update () {
       
    }
}
