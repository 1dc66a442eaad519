/*
 * Runs the treatment scene as a fixed chain of tools. Awake picks the layout and the patient, sets
 * the volumes and camera size, collapses six indicator bars to zero width, and disables the tool
 * scripts and some colliders. Update then polls each tool's completion flag in order: scanner,
 * gips, pincers, aerosol, stapler, plaster, iodine, plasterIodine, thermometer, pill, ice. A set
 * flag removes or shrinks that tool and enables the next one. It may also update
 * PainPoint.disease, grow an indicator bar and set AnimPatient.isAlleviation. The ice step ends
 * the scene through BackToCabinetRang.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.SceneManagement;
using FenveFen;

public class Ambulance : MonoBehaviour
{
    public static int layout;
    public GameObject layout1, layout2;

    public ParticleSystem winParticle;

    public GameObject[] persons;

    public GameObject fractures, splinters, cut, abrasian, temperature, iceInv;
    public GameObject scaner, gips, pincers, aerosol,
        stapler, plaster, iodine, plasterIodine, thermometer,
        pill, ice;

    /// <summary>
    /// Index of the shown patient in persons; the ice step uses it to start that patient's
    /// animation.
    /// </summary>
    public int index;

    void Awake()
    {
        // Values other than 1 or 2 activate neither layout.
        switch (layout)
        {
            case 1:
                layout1.SetActive(true);
                break;
            case 2:
                layout2.SetActive(true);
                break;
        }

        // Matches each name against the static accidentName. With no match, every person is hidden
        // and index stays 0; with several matches, the last one wins.
        for(int i = 0; i < persons.Length; i++)
        {
            if (persons[i].name == AccidentChooise.accidentName)
            {
                persons[i].SetActive(true);
                index = i;
            }
            else persons[i].SetActive(false);
        }

        AudioController.SetSoundsVolume(1);
        AudioController.SetMusicVolume(0.3f);

        // A 5:4 screen (aspect 1.25) gets the larger size 4.8, while a 16:9 screen (about 1.78)
        // gets 4.
        if (Camera.main.aspect <= 1.332661f)
            Camera.main.orthographicSize = 4.8f;

        else Camera.main.orthographicSize = 4;

        // Zero X scale hides each bar; later DOScaleX(1, 1) calls widen it over one second.
        fractures.transform.localScale = new Vector2(0, 1);
        splinters.transform.localScale = new Vector2(0, 1);
        cut.transform.localScale = new Vector2(0, 1);
        abrasian.transform.localScale = new Vector2(0, 1);
        temperature.transform.localScale = new Vector2(0, 1);
        iceInv.transform.localScale = new Vector2(0, 1);

        StartCoroutine(StartSound());

        // Tool scripts and these colliders stay off until Update reaches that tool's step.
        gips.GetComponent<BoxCollider2D>().enabled = false;
        aerosol.GetComponent<BoxCollider2D>().enabled = false;
        plaster.GetComponent<BoxCollider2D>().enabled = false;
        plasterIodine.GetComponent<BoxCollider2D>().enabled = false;
        pill.GetComponent<BoxCollider2D>().enabled = false;

        gips.GetComponent<Gips>().enabled = false;
        pincers.GetComponent<Pincers>().enabled = false;
        aerosol.GetComponent<Aerosol>().enabled = false;
        stapler.GetComponent<Stapler>().enabled = false;
        plaster.GetComponent<Plaster>().enabled = false;
        iodine.GetComponent<Iodine>().enabled = false;
        plasterIodine.GetComponent<PlasterIodine>().enabled = false;
        thermometer.GetComponent<Thermometer>().enabled = false;
        pill.GetComponent<Pill>().enabled = false;
        ice.GetComponent<Ice>().enabled = false;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()

    {
        // After Destroy, Unity's null comparison is true for the object, so each finished step's
        // check is skipped from then on.
        if (scaner != null && scaner.GetComponent<Scaner>().scaner)
        {
            Destroy(scaner);
            gips.GetComponent<Gips>().enabled = true;
            gips.GetComponent<BoxCollider2D>().enabled = true;
        }
        if (gips != null && gips.GetComponent<Gips>().gips)
        {
            PainPoint.disease = "convex";
            Destroy(gips);
            pincers.GetComponent<Pincers>().enabled = true;
            MouseDrag.isCardio = true;
            splinters.transform.DOScaleX(1, 1);
            AnimPatient.isAlleviation = true;
        }
        if (pincers != null && pincers.GetComponent<Pincers>().pincers)
        {
            Destroy(pincers);
            aerosol.GetComponent<Aerosol>().enabled = true;
            aerosol.GetComponent<BoxCollider2D>().enabled = true;
        }
        if (aerosol != null && aerosol.GetComponent<Aerosol>().aerosol)
        {
            PainPoint.disease = "cuts";
            Destroy(aerosol);
            stapler.GetComponent<Stapler>().enabled = true;
            MouseDrag.isCardio = true;
            cut.transform.DOScaleX(1, 1);
            AnimPatient.isAlleviation = true;
        }
        if (stapler != null && stapler.GetComponent<Stapler>().stapler)
        {
            Destroy(stapler);
            plaster.GetComponent<Plaster>().enabled = true;
            plaster.GetComponent<BoxCollider2D>().enabled = true;
        }
        if (plaster != null && plaster.GetComponent<Plaster>().plaster)
        {
            PainPoint.disease = "abrasion";
            Destroy(plaster);
            Debug.Log("Destroy");
            iodine.GetComponent<Iodine>().enabled = true;
            MouseDrag.isCardio = true;
            abrasian.transform.DOScaleX(1, 1);
            AnimPatient.isAlleviation = true;
        }
        if (iodine != null && iodine.GetComponent<Iodine>().iodine)
        {
            PainPoint.disease = "IodlinePlaster";
            Destroy(iodine);
            plasterIodine.GetComponent<PlasterIodine>().enabled = true;
            plasterIodine.GetComponent<BoxCollider2D>().enabled = true;
        }
        if (plasterIodine != null && plasterIodine.GetComponent<PlasterIodine>().plaster)
        {
            Destroy(plasterIodine);
            // A zero duration hides the abrasion bar at once.
            abrasian.transform.DOScaleX(0, 0);
            thermometer.GetComponent<Thermometer>().enabled = true;
            MouseDrag.isCardio = true;
            temperature.transform.DOScaleX(1, 1);
            AnimPatient.isAlleviation = true;
        }
        // The thermometer is only scaled, not destroyed, so while its flag stays set this branch
        // runs again each frame.
        if (thermometer != null && thermometer.GetComponent<Thermometer>().thermometer)
        {
            thermometer.transform.DOScale(0, 0.5f);
            pill.GetComponent<Pill>().enabled = true;
            pill.GetComponent<BoxCollider2D>().enabled = true;
        }
        // The pill is also kept, so this branch can likewise repeat while its flag stays set.
        if (pill != null && pill.GetComponent<Pill>().pill)
        {
            pill.transform.DOScale(0, 0.2f);
            iceInv.transform.DOScaleX(1, 1);
            ice.GetComponent<Ice>().enabled = true;
            PainPoint.disease = "injury";
        }
        if (ice != null && ice.GetComponent<Ice>().ice)
        {
            persons[index].GetComponent<Animator>().SetBool("isJoin", true);
            ice.transform.DOScale(0, 1);
            ice.SetActive(false);
            AudioController.Release();
            AudioController.PlaySound("hp-25");
            StartCoroutine(BackToCabinetRang());
            RangChange.isRangShow = true;
            // Clearing the flag and disabling the script stop this ending from starting again on
            // the next frame.
            ice.GetComponent<Ice>().ice = false;
            ice.GetComponent<Ice>().enabled = false;
        }

    }

    IEnumerator StartSound()
    {
        yield return new WaitForSeconds(1);
        AudioController.Release();
        AudioController.PlaySound("hp-13");
        // Together with the first second, this makes the bar start growing soundsLangthOne seconds
        // after the scene starts.
        yield return new WaitForSeconds(AudioController.soundsLangthOne - 1);
        fractures.transform.DOScaleX(1, 1);
    }

    IEnumerator BackToCabinetRang()
    {
        // Waits soundsLangthOne after hp-25 starts, plays the win effect and sets isWin, then
        // loads Cabinet 1.5 seconds later.
        yield return new WaitForSeconds(AudioController.soundsLangthOne);
        winParticle.Play();
        AudioManagerAmbulance.isWin = true;
        yield return new WaitForSeconds(1.5f);
        SceneLoader.Instance.SwitchToScene(Scenes.Cabinet);
    }
}
