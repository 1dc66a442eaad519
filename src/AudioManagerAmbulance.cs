/*
 * Plays one-shot treatment sounds through a single AudioSource. Other scripts set a static flag.
 * Each frame, Update first mutes or unmutes the source from GameSettings, then for every set flag
 * assigns its clip, plays it and clears the flag so it sounds once.
 */
using UnityEngine;

public class AudioManagerAmbulance : MonoBehaviour {

    public AudioSource audioSource;

    //clips
    public AudioClip gips;
    public AudioClip chip;
    public AudioClip plaster;
    public AudioClip stapler;
    public AudioClip plasterIodline;
    public AudioClip ice;
    public AudioClip thermometer;
    public AudioClip pill;
    public AudioClip win;

    //static variables
    public static bool isGips;
    public static bool isChip;
    public static bool isPlaster;
    public static bool isStapler;
    public static bool isPlasterIodline;
    public static bool isIce;
    public static bool isThermometer;
    public static bool isPill;
    public static bool isWin;

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        // Checked every frame, so a settings change takes effect on the next frame even while a
        // clip is playing.
        if (GameSettings.IsSoundsEnabled()) //Включить, выключить звуки
        {
            audioSource.mute = false;
        }
        else
        {
            audioSource.mute = true;
        }

        //  --- Если нужно проиграть звук
        if (isGips)
        {
            audioSource.clip = gips;
            audioSource.Play();

            isGips = false;
        }   //Наложить гипс
        if (isChip)
        {
            audioSource.clip = chip;
            audioSource.Play();

            isChip = false;
        }     //Фишка
        if (isPlaster)
        {
            audioSource.clip = plaster;
            audioSource.Play();

            isPlaster = false;
        } //Наложить плостырь
        if (isStapler)
        {
            audioSource.clip = stapler;
            audioSource.Play();

            isStapler = false;
        }   //Заклеить скобки
        if (isPlasterIodline)
        {
            audioSource.clip = plasterIodline;
            audioSource.Play();

            isPlasterIodline = false;
        }   //Наложить плостырь с йодом
        if (isIce)
        {
            audioSource.clip = ice;
            audioSource.Play();

            isIce = false;
        }     //Приложить лед
        if (isThermometer)
        {
            audioSource.clip = thermometer;
            audioSource.Play();

            isThermometer = false;
        }   //Измерить температуру
        if (isPill)
        {
            audioSource.clip = pill;
            audioSource.Play();

            isPill = false;
        }   //Дать таблетку
        if (isWin)
        {
            audioSource.clip = win;
            audioSource.Play();

            isWin = false;
        }
        //  ---
    }    

}
