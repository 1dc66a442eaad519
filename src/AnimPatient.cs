/*
 * Plays short patient animations on request: other code sets the static isPain or isAlleviation
 * flag, Update starts the matching coroutine and clears the flag, and the coroutine pulses an
 * Animator bool on the person at ambulance.index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimPatient : MonoBehaviour {

    public Ambulance ambulance;

    /// <summary>
    /// Static so any script can ask for an animation; Update handles each true value once.
    /// </summary>
    public static bool isPain;
    public static bool isAlleviation;

    // Use this for initialization
    void Start () {
        isPain = false;
        isAlleviation = false;
    }
	
	// Update is called once per frame
	void Update () {
        if (isPain) //Боль
        {            
            StartCoroutine(Pain());
            isPain = false;
        }
        if (isAlleviation) //Облегчение
        {
            StartCoroutine(Alleviation());
            isAlleviation = false;
        }
    }

    IEnumerator Pain() //Боль
    {
        yield return new WaitForSeconds(0);
        ambulance.persons[ambulance.index].GetComponent<Animator>().SetBool("isPain", true);

        // The bool is held true for 0.08 s and then cleared, so a later request can raise it
        // again.
        yield return new WaitForSeconds(0.08f);
        ambulance.persons[ambulance.index].GetComponent<Animator>().SetBool("isPain", false);
    }

    IEnumerator Alleviation() //Облегчение
    {
        yield return new WaitForSeconds(0);
        ambulance.persons[ambulance.index].GetComponent<Animator>().SetBool("isAlleviation", true);

        yield return new WaitForSeconds(0.2f);
        ambulance.persons[ambulance.index].GetComponent<Animator>().SetBool("isAlleviation", false);
    }
}
