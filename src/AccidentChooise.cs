using DG.Tweening;
using FenveFen;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AccidentChooise : MonoBehaviour {

    public static int accidentPos;
    public Animator animCar;

    public static string accidentName;
    public static bool isDtp;

    public GameObject car;

    // Use this for initialization

    void Start () {
        AudioController.PlaySound("Bolno (skoraja zabiraet postradavshego)");
        // The camera centres on the accident x, and the car starts 10 units to its left.
        Camera.main.transform.position = new Vector3(accidentPos, 0, -10);
        car.transform.position = new Vector2(accidentPos - 10, car.transform.position.y);

        StartCoroutine(Ambulance());
    }

    // Update is called once per frame
    void Update () {
    }

    /// <summary>
    /// The car starts moving at 1 s and its animation stops at 2 s. The scene switches at 3 s, while the
    /// 3 s move would end at 4 s.
    /// </summary>
    IEnumerator Ambulance()
    {
        yield return new WaitForSeconds(1f);
        car.transform.DOMoveX(accidentPos, 3);
        yield return new WaitForSeconds(1f);
        animCar.Stop();
        yield return new WaitForSeconds(1f);
        SceneLoader.Instance.SwitchToScene(Scenes.Ambulance);
    }
}
