/*
 * Starts this object's AudioSource once, then each frame mutes or unmutes it according to
 * GameSettings.
 */
using UnityEngine;

public class Cardio: MonoBehaviour
{
    AudioSource sourceAudio;

    void Start () {
        sourceAudio = GetComponent<AudioSource>();
        sourceAudio.Play();            
    }
	
	void Update () {
        if (GameSettings.IsSoundsEnabled()) //Включить, выключить звуки
        {
            sourceAudio.mute = false;
        }
        else
        {
            sourceAudio.mute = true;
        }
    }
}
