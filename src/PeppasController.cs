/*
 * Runs this scene's scripted intro once per load, then sends the player to a level. The first
 * Update with isRate false starts the Peppa coroutine. On the first load only, it also plays one
 * extra talking clip that FirstStart ends. Peppa times Animator flags and sounds against
 * AudioController.soundsLangthOne, rolls a patient into the AccidentChooise statics, and then
 * switches scene. The static complexityNumber makes the choice Corridor first, then Road, and
 * after that a random pick that never repeats the previous pick; static fields keep their values
 * across scene loads.
 */
using System.Collections;
using UnityEngine;
using FenveFen;

public class PeppasController : MonoBehaviour
{
    public Animator camerasAnimator;
    public Animator phonesAnimator;
    string[] sndSteps = { "Shag 1", "Shag 2", "Shag 1", "Shag 2", "Shag 1" };
    string[] sndRunSteps = { "Shagi 2+zvuk", "Shagi 1+zvuk", "Shagi 2+zvuk", "Shagi 1+zvuk", "Shagi 2+zvuk", "Shagi 1+zvuk", "Shagi 2+zvuk", "Shagi 1+zvuk" };
    string[] sndCall = { "Zvonok dlinnyi", "Zvonok ppered otvetom" };
    float timeCounterTalking;
    /// <summary>
    /// Static, so it is true only until the first sequence starts; later loads skip the hp-2 clip
    /// and FirstStart.
    /// </summary>
    static bool isFirstStart = true;
    public bool isHideCase;
    public bool isHidePhone;
    public GameObject caseHide;
    public GameObject phoneHide;
    /// <summary>
    /// Level progression: 0 goes to Corridor and becomes 1, 1 goes to Road and becomes 2, and 2
    /// stays 2 and picks at random; nothing here sets it lower again.
    /// </summary>
    private static int complexityNumber;
    /// <summary>
    /// Last value returned by Rand; it starts at 0, so the first random pick may be any of 1 to 3.
    /// </summary>
    private static int rndComplexityOld;
    /// <summary>
    /// Public and static so other scripts can hold the sequence back; Start clears it on every
    /// load.
    /// </summary>
    public static bool isRate;
    /// <summary>
    /// One-shot guard, so the coroutine starts once per instance even though Update keeps running.
    /// </summary>
    bool isOne = true;
    void Start()
    {
        isRate = false;
        isOne = true;
    }
	
    void Update()
    {
        Debug.Log("isRate: " + isRate);
        if (!isRate && isOne)
        {
            StartCoroutine(Peppa());
            AudioController.SetMusicVolume(0.3f);
            if (isFirstStart == true)
            {
                gameObject.GetComponent<Animator>().SetBool("isTalking", true);
                AudioController.PlaySound("hp-2");
                StartCoroutine(FirstStart());

                isFirstStart = false;
            }
            isOne = false;
        }
        // Sound volume is set back to full on every frame, so a lower value set elsewhere lasts at
        // most one frame.
        AudioController.SetSoundsVolume(1f);
        // caseHide is only ever hidden here, while phoneHide follows isHidePhone in both
        // directions on every frame.
        if (isHideCase == true)
            caseHide.SetActive(false);

        if (isHidePhone == true)
            phoneHide.SetActive(false);

        else phoneHide.SetActive(true);
    }

    IEnumerator FirstStart()
    {
        // The wait length is read once, when the WaitForSeconds is created.
        yield return new WaitForSeconds(AudioController.soundsLangthOne);
        gameObject.GetComponent<Animator>().SetBool("isTalking", false);
    }

    IEnumerator Peppa()
    {
        //Intro
        yield return new WaitForSeconds(1f);
        camerasAnimator.SetTrigger("Zoom");
        yield return new WaitForSeconds(AudioController.soundsLangthOne);
        gameObject.GetComponent<Animator>().SetBool("isTalking", false);
        // A zero-second wait still suspends the coroutine until a later frame, so isTalking is
        // seen false before it goes true again.
        yield return new WaitForSeconds(0f);
        //Peppa
        gameObject.GetComponent<Animator>().SetBool("isTalking", true);
        AudioController.PlaySound("hp-3");
        yield return new WaitForSeconds(AudioController.soundsLangthOne);
        gameObject.GetComponent<Animator>().SetBool("isTalking", false);
        //Call to phone
        yield return new WaitForSeconds(1f);
        phonesAnimator.SetBool("isCall", true);
        AudioController.PlaySound(sndCall, 0.1f);
        yield return new WaitForSeconds(1f);
        AudioController.PlaySound("Skrip kresla");
        phonesAnimator.SetBool("isCall", false);
        gameObject.GetComponent<Animator>().SetBool("isCallAnswer", true);
        yield return new WaitForSeconds(0.5f);
        AudioController.PlaySound(sndSteps, 0.1f);
        yield return new WaitForSeconds(3.3f);
        AudioController.PlaySound("hp-4");
        yield return new WaitForSeconds(AudioController.soundsLangthOne + 0.5f);
        //To Ambulance
        float rnd = Random.Range(5, 10);
        AccidentChooise.isDtp = false;
        if (rnd == 5)
        {
            AccidentChooise.accidentPos = 0;
            AccidentChooise.accidentName = "CatAmbulance";
        }

        if (rnd == 6)
        {
            AccidentChooise.accidentPos = 16;
            AccidentChooise.accidentName = "PumaAmbulance";
        }

        if (rnd == 7)
        {
            AccidentChooise.accidentPos = 32;
            AccidentChooise.accidentName = "DogAmbulance";
        }

        if (rnd == 8)
        {
            AccidentChooise.accidentPos = 48;
            AccidentChooise.accidentName = "PumaDtpAmbulance";
            // Only this patient sets isDtp, which each roll clears first; RangChange.BtnPlay reads and
            // clears it to chain a second patient.
            AccidentChooise.isDtp = true;
        }

        if (rnd == 9)
        {
            AccidentChooise.accidentPos = 64;
            AccidentChooise.accidentName = "RacoonAmbulance";
        }
        // The same roll picks the clip: for rnd 7 the patient is DogAmbulance at position 32 and
        // the clip is "hp-7", because a whole float prints without decimals.
        AudioController.PlaySound("hp-" + rnd);
        camerasAnimator.SetTrigger("Revert");
        yield return new WaitForSeconds(AudioController.soundsLangthOne);
        AudioController.PlaySound("Otboi");
        gameObject.GetComponent<Animator>().SetBool("isRun", true);
        yield return new WaitForSeconds(1.5f);
        AudioController.PlaySound(sndRunSteps, 0.1f);
        yield return new WaitForSeconds(3f);
        //Level Select
		if (complexityNumber == 0)
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Corridor);
			Ambulance.layout = 2;
            complexityNumber = 1;
        }

        else if (complexityNumber == 1)
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Road);
            Ambulance.layout = 1;
            complexityNumber = 2;
        }

        else if (complexityNumber == 2)
        {
            // Rand gives 1 to 3: 1 loads Road with layout 1, 2 loads Corridor with layout 2, and 3
            // loads Lift with layout 2.
            float rndComplexity = Rand();
            if (rndComplexity == 1)
            {
                SceneLoader.Instance.SwitchToScene(Scenes.Road);
                Ambulance.layout = 1;
            }

            else if (rndComplexity == 2)
            {
                SceneLoader.Instance.SwitchToScene(Scenes.Corridor);
                Ambulance.layout = 2;
            }

            else if (rndComplexity == 3)
            {
                SceneLoader.Instance.SwitchToScene(Scenes.Lift);
                Ambulance.layout = 2;
            }
        }
    }

    /// <summary>
    /// Rerolls by recursion until the roll differs from the previous pick, then stores and returns
    /// it. Example: previous 2, roll 2, retry, roll 3, store 3, return 3. Two of the three values
    /// always differ, so each try has a 2/3 chance to end.
    /// </summary>
    private float Rand()
    {
        int a = Random.Range(1, 4);

        if (rndComplexityOld != a)
        {
            rndComplexityOld = a;
            return a;
        }
       else
           return Rand();
    }
}
