/*
 * Decides in Awake which disease components on this object are enabled, based on the static
 * Ambulance.layout. Layout 1 enables all five, layout 2 enables random ones, and any other value
 * leaves them unchanged.
 */
using UnityEngine;

public class DiseaseManager : MonoBehaviour {

    public int countDisease;

    // Use this for initialization
    void Awake () {
        countDisease = 2;

        if(Ambulance.layout == 1)
        {
            GetComponent<Fractures>().enabled = true;
            GetComponent<Splinters>().enabled = true;
            GetComponent<Cuts>().enabled = true;
            GetComponent<Abrasion>().enabled = true;
            GetComponent<Injury>().enabled = true;
        }
        else if (Ambulance.layout == 2)
        {
            // Makes two draws of Random.Range(0, 5), which yields 0 to 4. The same value can come
            // up twice, so one or two distinct diseases end up enabled.
            for (int i = 0; i < countDisease; i++)
            {
                int randDisease = Random.Range(0, 5);

                switch (randDisease)
                {
                    case 0:
                        GetComponent<Fractures>().enabled = true;
                        break;
                    case 1:
                        GetComponent<Splinters>().enabled = true;
                        break;
                    case 2:
                        GetComponent<Cuts>().enabled = true;
                        break;
                    case 3:
                        GetComponent<Abrasion>().enabled = true;
                        break;
                    case 4:
                        GetComponent<Injury>().enabled = true;
                        break;
                }
            }
        }    
    }

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
		
	}
}
