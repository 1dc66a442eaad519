using UnityEngine;
using UnityEngine.UI;

public class CounterStar : MonoBehaviour {

    public Text txtCounterStar;
    public static int counterStar;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // counterStar is static and ButtonController.BtnRestart resets it.
        txtCounterStar.text = "" + counterStar;
    }
}
