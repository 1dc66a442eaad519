/*
 * Shows the player's rank and moves it forward, keeping the state in PlayerPrefs. Start maps the
 * stored RangXP to a rank sprite, writes a "Rang_n" key and picks sizeFilling, the point the
 * progress bar fills to. When another script sets isRangShow, Update adds 100 XP in memory, scales
 * the window in and animates the bar. Once the bar reaches 1, the XP is saved and the rank icon
 * pops. BtnPlay leaves this screen and goes to a second patient when the roll asked for one.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using FenveFen;

public class RangChange : MonoBehaviour
{
    public RectTransform rangWindow;
    public Image rangBarFilling;
    public Image rangMain;
    public Sprite rang1;
    public Sprite rang2;
    public Sprite rang3;
    public Sprite rang4;
    public Sprite rang5;
    public Sprite rang6;
    public Sprite rang7;
    public Sprite rang8;
    public static bool isRangShow;
    int rangXP;
    float sizeFilling;
    bool isRangAnim;
    float fillAmount;
    float speedFilling = 1f;
    private void Awake()
    {
        // A zero-duration tween hides the window before the first frame; RangWindowShow brings it
        // in later.
        rangWindow.DOScale(0f, 0f);
    }
    void Start ()
    {
        // The stored value is replaced by any range that matches below, so it survives only for XP
        // that falls between the ranges, such as 250.
        sizeFilling = PlayerPrefs.GetFloat("SizeFilling");
        // With no XP yet, Rang_0 is marked -1 and the bar target is the full bar.
        if (PlayerPrefs.GetInt("RangXP") == 0)
        {
            PlayerPrefs.SetInt("Rang_" + 0, -1);
            sizeFilling = 1f;
        }

        else if (PlayerPrefs.GetInt("RangXP") >= 100 && PlayerPrefs.GetInt("RangXP") <= 200)
        {
            // Each higher range sets a smaller fill target, from 0.5 here down to 0.12 for rang8.
            rangMain.sprite = rang1;
            PlayerPrefs.SetInt("Rang_" + 0, 0);
            sizeFilling = 0.5f;
        }

        else if (PlayerPrefs.GetInt("RangXP") >= 300 && PlayerPrefs.GetInt("RangXP") <= 500)
        {
            rangMain.sprite = rang2;
            PlayerPrefs.SetInt("Rang_" + 1, 1);
            sizeFilling = 0.34f;
        }

        else if (PlayerPrefs.GetInt("RangXP") >= 600 && PlayerPrefs.GetInt("RangXP") <= 900)
        {
            rangMain.sprite = rang3;
            PlayerPrefs.SetInt("Rang_" + 2, 2);
            sizeFilling = 0.25f;
        }

        else if (PlayerPrefs.GetInt("RangXP") >= 1000 && PlayerPrefs.GetInt("RangXP") <= 1400)
        {
            rangMain.sprite = rang4;
            PlayerPrefs.SetInt("Rang_" + 3, 3);
            sizeFilling = 0.2f;
        }

        else if (PlayerPrefs.GetInt("RangXP") >= 1500 && PlayerPrefs.GetInt("RangXP") <= 2000)
        {
            rangMain.sprite = rang5;
            PlayerPrefs.SetInt("Rang_" + 4, 4);
            sizeFilling = 0.17f;
        }

        else if (PlayerPrefs.GetInt("RangXP") >= 2100 && PlayerPrefs.GetInt("RangXP") <= 2700)
        {
            rangMain.sprite = rang6;
            PlayerPrefs.SetInt("Rang_" + 5, 5);
            sizeFilling = 0.15f;
        }

        else if (PlayerPrefs.GetInt("RangXP") >= 2800 && PlayerPrefs.GetInt("RangXP") <= 3400)
        {
            rangMain.sprite = rang7;
            PlayerPrefs.SetInt("Rang_" + 6, 6);
            sizeFilling = 0.125f;
        }

        else if (PlayerPrefs.GetInt("RangXP") >= 3500 && PlayerPrefs.GetInt("RangXP") <= 4200)
        {
            rangMain.sprite = rang8;
            PlayerPrefs.SetInt("Rang_" + 7, 7);
            sizeFilling = 0.12f;
        }

        rangXP = PlayerPrefs.GetInt("RangXP");
        // A bar saved as full starts empty with the target from above. Otherwise the saved fill is
        // restored and the target doubles and is stored. Example: XP 150 and Filling 0.3 give a
        // target of 0.5 × 2 = 1.0.
        if (PlayerPrefs.GetFloat("Filling") >= 1f)
        {
            rangBarFilling.fillAmount = 0;
        }

        else
        {
            rangBarFilling.fillAmount = PlayerPrefs.GetFloat("Filling");
            sizeFilling += sizeFilling;
            PlayerPrefs.SetFloat("SizeFilling", sizeFilling);
        }
    }
	
	void Update ()
    {
        // Reads PlayerPrefs on every frame, and only these exact stored values change the sprite.
        if (PlayerPrefs.GetInt("RangXP") == 100)
        {
            rangMain.sprite = rang1;
            PlayerPrefs.SetInt("Rang_" + 0, 0);
        }

        else if (PlayerPrefs.GetInt("RangXP") == 200)
        {
            rangMain.sprite = rang2;
            PlayerPrefs.SetInt("Rang_" + 1, 1);
        }

        else if (PlayerPrefs.GetInt("RangXP") == 500)
        {
            rangMain.sprite = rang3;
            PlayerPrefs.SetInt("Rang_" + 2, 2);
        }

        else if (PlayerPrefs.GetInt("RangXP") == 900)
        {
            rangMain.sprite = rang4;
            PlayerPrefs.SetInt("Rang_" + 3, 3);
        }

        else if (PlayerPrefs.GetInt("RangXP") == 1400)
        {
            rangMain.sprite = rang5;
            PlayerPrefs.SetInt("Rang_" + 4, 4);
        }

        else if (PlayerPrefs.GetInt("RangXP") == 2000)
        {
            rangMain.sprite = rang6;
            PlayerPrefs.SetInt("Rang_" + 5, 5);
        }

        else if (PlayerPrefs.GetInt("RangXP") == 2700)
        {
            rangMain.sprite = rang7;
            PlayerPrefs.SetInt("Rang_" + 6, 6);
        }

        else if (PlayerPrefs.GetInt("RangXP") == 3400)
        {
            rangMain.sprite = rang8;
            PlayerPrefs.SetInt("Rang_" + 7, 7);
        }

        // fillAmount mirrors the bar during RangFilling. When it reaches 1, the XP is saved and
        // the icon animates, and both values go back to 0; a target of 0 stops any further filling
        // in this scene, because the loop needs fill < target.
        if (fillAmount >= 1f)
        {
            RangXP();
            StartCoroutine(RangAnim());
            fillAmount = 0;
            sizeFilling = 0;
        }

        // Static flag set elsewhere and used once: the 100 XP stays in memory until the bar fills.
        if (isRangShow == true)
        {
            rangXP += 100;
            RangWindowShow();
            StartCoroutine(RangFilling());
            isRangShow = false;
        }
    }

    /// <summary>
    /// The only place RangXP is written, so XP gained without filling the bar is not stored.
    /// </summary>
    void RangXP()
    {
        PlayerPrefs.SetInt("RangXP", rangXP);
    }

    void RangWindowShow()
    {
        rangWindow.DOScale(1f, 1f).SetEase(Ease.OutCubic);
    }

    void RangWindowHide()
    {
        rangWindow.DOScale(0f, 1f).SetEase(Ease.OutCubic);
    }

    IEnumerator RangFilling()
    {
        yield return new WaitForSeconds(1f);
        // Fills at speedFilling per second, so 1 means a whole bar per second, until the target is
        // reached; the last step may pass the target by one frame's worth. Example: from 0.3 to a
        // target of 1.0 takes about 0.7 s, and each frame saves Filling.
        while (rangBarFilling.fillAmount < sizeFilling) //make loop to see its value increasing frame by frame.
        {
            rangBarFilling.fillAmount += Time.deltaTime * speedFilling;
            fillAmount = rangBarFilling.fillAmount;
            PlayerPrefs.SetFloat("Filling", rangBarFilling.fillAmount);
            // Yielding 0 resumes on the next frame.
            yield return 0;
        }
    }

    IEnumerator RangAnim()
    {
        yield return new WaitForSeconds(0f);
        AudioController.PlaySound("Zvezda bonus");
        rangMain.transform.DOScale(0, 0.5f);
        yield return new WaitForSeconds(0.5f);
        AudioController.PlaySound("Zvezda bonus");
        // The icon jumps to scale 3 and then shrinks to 1 over 0.5 s, after shrinking to 0 in the
        // first half of the animation.
        rangMain.transform.DOScale(3, 0f);
        rangMain.transform.DOScale(1, 0.5f);
    }

    /// <summary>
    /// When the patient roll chose PumaDtpAmbulance, the next patient is PigAmbulance in the
    /// Ambulance scene; the flag is cleared so the press after that patient goes to Cabinet.
    /// </summary>
    public void BtnPlay()
    {
        if (AccidentChooise.isDtp == true)
        {
            AccidentChooise.accidentName = "PigAmbulance";
            AccidentChooise.isDtp = false;
            SceneLoader.Instance.SwitchToScene(Scenes.Ambulance);
        }

        else
        SceneLoader.Instance.SwitchToScene(Scenes.Cabinet);
    }
}
