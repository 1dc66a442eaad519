using FenveFen;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Pointer enter and exit let other scripts know whether the cursor is over the buttons.
/// </summary>
public class ButtonController : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public static bool isButtonActive = true;
    
    public RectTransform btnPause;

    public RectTransform panelTimer;
    public RectTransform panelLangth;

    public RectTransform panelPause;
    public RectTransform panelWin;

    bool isBreak; //чтобы однократно открыть окно победы или проигрыша
    bool isPause; //чтобы не показывать кнопки, если игра на паузе или завершена

    public static bool isButtonEnter; //Помещается ли курсор в зону кнопок

    // Use this for initialization
    void Start()
    {
        isButtonActive = true;
        isPause = false;
    }

    // Update is called once per frame
    void Update()
    {
        // This runs every frame, so the HUD tweens restart each frame. isPause keeps the HUD
        // hidden after pause, win or loss.
        if (CarController.isCrash) //если авто упало и вылилось масло
        {
            PumpHide();
        }
        else if (!isPause)
        {
            PumpShow();
        }

        // isBreak lets Win or Losing run only once, and whichever comes first blocks the other.
        if (RoadCreator.isWin && !isBreak) //если победа, то однократно открывается окно уровень выполнен
        {
            Win();
        }

        if (Timer.timer <= 0 && !isBreak) //если время вышло, то однократно открывается окно проиграл
        {
            Losing();
        }
    }

    #region buttons

    //если авто не упала и не в кричном состоянии, то разрешаем двигаться машину
    public void BtnUpMove()
    {
        // posY moves in steps of 0.8. Up is allowed while posY <= 0.8 and down while posY >= 0, so
        // posY stays within -0.8..1.6.
        if (!Pump.isActive && isButtonActive && CarController.posY <= 0.8f)
        {
            CarController.isUpMove = true;
            CarController.posY += 0.8f;
        }
    }
    public void BtnDownMove()
    {
        if (!Pump.isActive && isButtonActive && CarController.posY >= 0)
        {
            CarController.isDownMove = true;
            CarController.posY -= 0.8f;
        }
    }

    public void BtnPause() //выпадает панель с "паузой"
    {
        isPause = true;
        AudioController.ReleaseStreams();
        // The tweens below use SetUpdate(true) so they still play while timeScale is 0.
        Time.timeScale = 0;
        CarController.speed = 0;

        // x 60 moves the button off screen and x -60 brings it back.
        btnPause.DOAnchorPos(new Vector2(60, -60), 1).SetUpdate(true);

        panelTimer.DOAnchorPos(new Vector2(-50, -50), 1).SetUpdate(true);
        panelLangth.DOAnchorPos(new Vector2(0, 30), 1).SetUpdate(true);

        panelPause.DOAnchorPos(new Vector2(0, 130), 1).SetUpdate(true); //выпадает панель "резюме", "к дороге", "перепройти"
    }

    public void BtnResume() //панель с "паузой" исчезает
    {
        isPause = false;
        AudioController.PlaySoundLoop("ALARM2");
        Time.timeScale = 1;
        CarController.speed = 0.1f;

        btnPause.DOAnchorPos(new Vector2(-60, -60), 1).SetUpdate(true);

        panelTimer.DOAnchorPos(new Vector2(50, -50), 1).SetUpdate(true);
        panelLangth.DOAnchorPos(new Vector2(0, -30), 1).SetUpdate(true);

        panelPause.DOAnchorPos(new Vector2(0, -80), 1).SetUpdate(true); //спрятать панели "резюме", "к дороге", "перепройти"
    }

    public void BtnRestart() //перепройти уровень
    {
        // Statics keep their values across a scene reload, so they are reset before reloading.
        CarController.curDistance = 0;
        CarController.isCrash = false;
        CarController.wheelHealth = 4;
        Pump.countTaps = 0;
        CounterStar.counterStar = 0;

        // timeScale persists across scene loads and pause sets it to 0, so it is restored here.
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void BtnMainMenu() //возврат в главное меню
    {
        Time.timeScale = 1;
        SceneLoader.Instance.SwitchToScene(Scenes.MainMenu);
    }

    public void Win()
    {
        isPause = true;
        btnPause.DOAnchorPos(new Vector2(60, -60), 1).SetUpdate(true);

        panelTimer.DOAnchorPos(new Vector2(-50, -50), 1).SetUpdate(true);
        panelLangth.DOAnchorPos(new Vector2(0, 30), 1).SetUpdate(true);

        panelWin.DOAnchorPos(new Vector2(0, 0), 1).SetUpdate(true); //выпадает панель "уровень выполнен"

        isBreak = true;
    }

    public void Losing()
    {
        isPause = true;
        btnPause.DOAnchorPos(new Vector2(60, -60), 1).SetUpdate(true);

        panelTimer.DOAnchorPos(new Vector2(-50, -50), 1).SetUpdate(true);
        panelLangth.DOAnchorPos(new Vector2(0, 30), 1).SetUpdate(true);

        isBreak = true;
    }

    public void BtnNextLevel()
    {
        SceneLoader.Instance.SwitchToScene(Scenes.Accident);
    }
    #endregion

    private void PumpHide() //скрыть кнопку паузы, таймер и дистанцию
    {
        btnPause.DOAnchorPos(new Vector2(60, -60), 1).SetUpdate(true);

        panelTimer.DOAnchorPos(new Vector2(-50, -50), 1).SetUpdate(true);
        panelLangth.DOAnchorPos(new Vector2(0, 30), 1).SetUpdate(true);
    }

    private void PumpShow() //показать кнопку паузы, таймер и дистанцию
    {
        btnPause.DOAnchorPos(new Vector2(-60, -60), 1).SetUpdate(true);

        panelTimer.DOAnchorPos(new Vector2(50, -50), 1).SetUpdate(true);
        panelLangth.DOAnchorPos(new Vector2(0, -30), 1).SetUpdate(true);
    }

    public void OnPointerEnter(PointerEventData eventData) //Курсор в зоне кнопок
    {
        isButtonEnter = true;
    }

    public void OnPointerExit(PointerEventData eventData) //Курсор за зоной кнопок
    {
        isButtonEnter = false;
    }
}
