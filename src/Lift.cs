/*
 * Plays a scripted lift ride when the scene starts. A looping lift sound and a slight camera shake
 * run while a coroutine moves the floor indicator four times at one-second steps, then recolours
 * and moves the door indicator. The screen then fades to black, the lift room is swapped for the
 * corridor, the camera is moved and zoomed, and the screen fades back in. When the fade-in
 * completes, the lift opens and, a second later, the character walks a linear path. Waypoint
 * callbacks close the door and reset the sorting layer, and the end of the path stops the sounds
 * and loads the Ambulance scene.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Lift : MonoBehaviour
{
    public Transform StageIndicator;
    public Transform DoorIndicator;
    public Animator LiftAnimator;
    public Animator DoorAnimator;
    public GameObject corridor;
    public GameObject liftRoom;
    public Image FadeImage;
    public GameObject TestEventSystem;
    public Transform Peppa;
    public Vector3[] PepasPath;
    public SpriteRenderer Shadow;

    void Start()
    {
        AudioController.SetMusicVolume(0.3f);
        Shadow.enabled = false;
        // Layer 4 is used inside the lift and restored at waypoint 3; layer 3 is set only for the
        // walk.
        Peppa.GetComponent<PeppasControllerCorridor>().SetLineLayer(4);
        StartCoroutine(Lifting());
        ShakeCamera();
    }
    void ShakeCamera()
    {
        // The shake moves only along y, with amplitude 0.02, 10 vibrations over one second and
        // zero randomness.
        Camera.main.DOShakePosition(1f, Vector3.up * 0.02f, 10, 0f);
    }

    IEnumerator Lifting()
    {
        AudioController.PlaySoundLoop("Lift1");
        yield return new WaitForSeconds(1f);
        AudioController.PlaySound("Pick");
        StageIndicator.localPosition = new Vector2(-4.507f, StageIndicator.position.y);
        AudioController.PlaySound("Pick");
        yield return new WaitForSeconds(1f);
        AudioController.PlaySound("Pick");
        StageIndicator.localPosition = new Vector2(-3.535f, StageIndicator.position.y);
        yield return new WaitForSeconds(1f);
        AudioController.PlaySound("Pick");
        StageIndicator.localPosition = new Vector2(-5.417f, 1.62f);
        yield return new WaitForSeconds(1f);
        AudioController.PlaySound("Pick");
        StageIndicator.localPosition = new Vector2(-4.465f, 1.62f);
        yield return new WaitForSeconds(0.5f);
        AudioController.PlaySound("Pick");
        DoorIndicator.GetComponent<SpriteRenderer>().color = new Color(0f, 128f / 255f, 0f, 112f / 255f);
        DoorIndicator.localPosition = new Vector2(-4.079f, -1.081f);
        yield return new WaitForSeconds(2f);
        FadeImage.DOFade(1f, 0.5f);
        AudioController.StopSound("Lift1");
        AudioController.PlaySound("LiftOpen");
        yield return new WaitForSeconds(0.5f);
        liftRoom.SetActive(false);
        corridor.SetActive(true);
        Camera.main.transform.position = new Vector3(1.36f, 1.83f, -10f);
        Camera.main.orthographicSize = 3.48f;
        // The walk is chained off tween callbacks, so the coroutine does not wait for it and goes
        // straight on to its final wait.
        FadeImage.DOFade(0f, 0.5f).OnComplete(() =>
        {
            LiftAnimator.SetBool("IsOpened", true);
            // The trailing true makes this one-second delay ignore Time.timeScale.
            DOVirtual.DelayedCall(1f, () =>
            {
                Peppa.GetComponent<PeppasControllerCorridor>().SetLineLayer(3);
                Peppa.GetComponent<Animator>().SetTrigger("Walk");
                AudioController.PlaySoundLoop("Shagi 1");
                Shadow.enabled = true;
                Peppa.DOPath(PepasPath, 4f, PathType.Linear, PathMode.TopDown2D, 10)
                .SetEase(Ease.Linear)
                .OnWaypointChange((int index) => {
                    // The path reaches waypoint 2 before waypoint 3, so the door closes first, and
                    // then the shadow hides and the layer reverts.
                    if (index == 3)
                    {
                        Shadow.enabled = false;
                        Peppa.GetComponent<PeppasControllerCorridor>().SetLineLayer(4);
                    }
                    else if (index == 2)
                    {
                        DoorAnimator.SetBool("IsOpened", false);
                        AudioController.PlaySound("clodeDoor");
                    }
                }).OnComplete(() =>
                {
                    print("тут перехід");
                    AudioController.StopSound("Shagi 1");
                    AudioController.Release();
                    FenveFen.SceneLoader.Instance.SwitchToScene(FenveFen.Scenes.Ambulance,FenveFen.SceneLoader.TransitionMethod.Default,-1f);
                });
            }, true);
        });
        // At normal time scale this falls during the walk, which starts about 1.5 seconds after
        // the fade-in begins and lasts four seconds.
        yield return new WaitForSeconds(4f);
        LiftAnimator.SetBool("IsOpened", false);
    }

}
