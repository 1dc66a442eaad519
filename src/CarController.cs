using FenveFen;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The statics are shared with the buttons, the pump and the road. Start resets them because they
/// persist across scene loads.
/// </summary>
public class CarController : MonoBehaviour {

    public Transform pointCenter;
    public static bool isUpMove, isDownMove;

    public ParticleSystem explosion;
    public ParticleSystem paddle;

    public Animator animCar;

    public float distance = 200f;
    public static float speed = 0.1f;
    public static float curDistance; //если = 1, то дорога пройдена  
    public static float wheelHealth; //если = 0, то колесо спустило и авто падает  
    public static bool isCrash; //состояния аварии. если True, то авто не реагирует на нажатие клавиш  
    public static float posY = 0.8f;

    public bool isLosing;

    public RectTransform bonusTime;
    public Image panelBurn;

    // Use this for initialization
    void Start () {
        AudioController.SetSoundsVolume(1f);

        curDistance = 0;
        isCrash = false;

        speed = 0.1f;
        posY = 0.8f;
        isUpMove = false;
        isDownMove = false;
        wheelHealth = 1;
        AudioController.PlaySoundLoop("ALARM2");
        AudioController.PlaySoundLoop("Fon Chasy");
        AudioController.PlaySoundLoop("Shum goroda");
        AudioController.VolumeSound("ALARM2", 0.1f);
    }
	
	// Update is called once per frame
	void Update () {
        AudioController.VolumeSound("ALARM2", 0.1f);

        // A tap above pointCenter moves the car up a lane and a tap below moves it down. Taps are
        // ignored while pumping.
        if (Input.GetMouseButtonDown(0) && !Pump.isActive)
        {
            if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y > pointCenter.transform.position.y)
            {
                AudioController.PlaySound("upDownCar");
                if (posY <= 0.8f)
                {
                    isUpMove = true;
                    posY += 0.8f;
                }
            }
            else if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y < pointCenter.transform.position.y)
            {
                AudioController.PlaySound("upDownCar");
                if (posY >= 0)
                {
                    isDownMove = true;
                    posY -= 0.8f;
                }
            }
        }

        // speed is in units per 1/60 s, so the distance covered does not depend on the frame rate.
        transform.Translate(Vector2.right * speed * 60 * Time.deltaTime, Space.World); //Перемещение по горизонтали

        if (transform.position.x <= distance) //пока координата не будет = distance длительность уровня, то..
        {
            // Example: with distance 200 and x at 50, progress is 1 - 150/200 = 0.25.
            curDistance = 1 - (Vector2.Distance(new Vector2(transform.position.x, 0), new Vector2(distance, 0)) / distance); //показывает пройденное авто расстояние дороги            
            if (isUpMove || isDownMove) //при нажатие на левую или правую половину экрана авто движется вверх или вниз
            {
                // The move flags are consumed here, and the car tweens to posY over 0.2 s.
                transform.DOMoveY(posY, 0.2f).SetEase(Ease.InQuad);
                isUpMove = false;
                isDownMove = false;
            }

            // This stays true every frame until the pump restores wheelHealth, so the crash setup
            // is repeated each frame.
            if (wheelHealth <= 0) //если упало колесо, то крутится анимация аварии, появляется масло
            {
                RoadCreator.isPump = true;
                ButtonController.isButtonActive = false;
                AudioController.VolumeSound("ALARM2", 0);
                AudioController.VolumeSound("Fon Chasy", 0);     
                speed = 0; //остановка движения авто
                animCar.SetBool("isCrash", true);
                animCar.SetBool("isDebug", false);

                isCrash = true;

                transform.DOMove(new Vector2(transform.position.x, 2.5f), 2); //авто въезжает на аварийку
            }

            // Pump taps drive the crash stages: 2 taps switch the animation and 4 taps restore
            // driving.
            if(Pump.countTaps == 2) //здесь происходит смена анимации
            {
                animCar.SetBool("isCrash2", true);
                animCar.SetBool("isDebug", false);
            }
            if (Pump.countTaps == 4) //здесь происходит остановка анимации аварии, автоматическое вождение возвращает авто на заданное место
            {
                RoadCreator.isPump = false;
                speed = 0.1f;
                animCar.SetBool("isDebug", true);
                animCar.SetBool("isCrash", false);
                animCar.SetBool("isCrash2", false);
                isCrash = false;
                // Health goes back to 1, so the next manhole crashes the car again.
                wheelHealth = 1;
                Camera.main.orthographicSize = 4f;
                // Buttons come back after 2 s, in step with the 2 s tween back to the lane.
                StartCoroutine(ButtonActive());
                transform.DOMove(new Vector2(transform.position.x, 0.8f), 2);

                posY = 0.8f;
                AudioController.VolumeSound("ALARM2", 0.1f);
                AudioController.VolumeSound("Fon Chasy", 1);
                Pump.countTaps = 0;
            }

            if (Timer.timer <= 0) //если время вышло, то умираем
            {
                // isLosing ensures the losing coroutine starts only once.
                if (!isLosing)
                {
                    StartCoroutine(Losing());
                    isLosing = true;
                }
            }
        }
        else
        {
            // Past distance, progress stops updating and the win flag stays set.
            RoadCreator.isWin = true;
        }
    }

    void OnCollisionEnter2D(Collision2D coll) //столкновение с препадствиями
    {
        if(coll.transform.tag == "Obstacle") //Препадствие
        {
            AudioController.PlaySound("Vzryv1");
            panelBurn.color = new Color(1, 0, 0, 0.5f);
            transform.DOMoveX(transform.position.x - 1, 0.2f);            
            explosion.transform.position = coll.transform.position;
            explosion.Play();
            animCar.SetBool("isAccident", true);
            coll.gameObject.SetActive(false);
            StartCoroutine(Burn());
            speed = 0.05f;
        }
        if (coll.transform.tag == "Arrow") //ускорение на стрелке
        {
            AudioController.PlaySound("Uskorenije na strelke");
            panelBurn.color = new Color(1, 1, 0, 0.5f);
            // Only the collider is disabled, so the arrow stays visible but cannot trigger again.
            coll.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
            StartCoroutine(Speed());
            speed = 0.17f;
        }
        if (coll.transform.tag == "Paddle") //случай масла
        {
            AudioController.PlaySound("Luzha");
            AudioController.PlaySound("Tormoza");
            paddle.transform.position = coll.transform.position;
            paddle.Play();
            panelBurn.color = new Color(0, 1, 1, 0.5f);
            coll.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
            StartCoroutine(Speed());
            speed = 0.06f;
        } 
        if (coll.transform.tag == "Holdback") //случай попадания в канализационн. люк
        {
            AudioController.PlaySound("Popadanije v Jamu");
            AudioController.PlaySound("Spustilo koleso");
            coll.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
            animCar.SetBool("isHoldback", true);
            StartCoroutine(Holdback());
            wheelHealth --;            
        }   

        if (coll.transform.tag == "Bonus") //случай бонуса
        {
            AudioController.PlaySound("Bonusnije vremia");
            panelBurn.color = new Color(0, 1, 0, 0.5f);
            Timer.timer += 5; //плюс 5 секунд к оставшнему времени
            // Example: a timer of 10 becomes 15, so progress and rate become 1/15.
            Timer.progress = 1 / Timer.timer;
            Timer.rate = 1 / Timer.timer;
            bonusTime.DOScale(1, 0.5f);
            bonusTime.transform.position = coll.transform.position;
            StartCoroutine(BonusTime());

            CounterStar.counterStar ++;


            coll.gameObject.SetActive(false);
        }
    }


    IEnumerator Holdback()
    {
        yield return new WaitForSeconds(0.5f);
        animCar.SetBool("isHoldback", false);
    }

    #region corotines
    IEnumerator ButtonActive()//кнопки становятся активными через 2 секунды
    {
        yield return new WaitForSeconds(2);
        ButtonController.isButtonActive = true;
    }

    IEnumerator Speed()
    {
        yield return new WaitForSeconds(0.5f); //скорость бежит и уменьшается обратно после столкновения
        panelBurn.color = new Color(1, 1, 0, 0); //убрать транспарентность
        yield return new WaitForSeconds(0.5f);
        // Several of these can overlap, and each one restores the normal speed of 0.1 after 1 s.
        speed = 0.1f;
    }

    IEnumerator Burn()//скорость бежит и уменьшается обратно после столкновения
    {
        yield return new WaitForSeconds(0.9f);
        animCar.SetBool("isAccident", false);
        panelBurn.color = new Color(1, 0, 0, 0); //убрать транспарентность
        speed = 0.1f;
    }

    IEnumerator BackToRoad() //возвращение на дорогу
    {
        yield return new WaitForSeconds(0.5f);
        speed = 0.1f;
        animCar.SetBool("isDebug", true);
        animCar.SetBool("isCrash", false);
        animCar.SetBool("isCrash2", false);
        isCrash = false;
        wheelHealth = 4;
        Camera.main.orthographicSize = 4f;
        yield return new WaitForSeconds(2);
        transform.DOMove(new Vector2(transform.position.x, 1.6f), 2);
    }

    IEnumerator Losing()
    {
        speed = 0;

        animCar.Stop();

        AudioController.PlaySound("hp-11");
        // The scene switches only after the losing sound has had its length to play.
        yield return new WaitForSeconds(AudioController.soundsLangthOne);
        SceneLoader.Instance.SwitchToScene(Scenes.Cabinet);
    }

    IEnumerator BonusTime() //скрыть бонус времени
    {
        yield return new WaitForSeconds(0.5f);
        panelBurn.color = new Color(0, 1, 0, 0);
        bonusTime.DOScale(0, 0);
    }
    #endregion
}
