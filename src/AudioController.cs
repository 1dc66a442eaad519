using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays clips from Resources/Sounds by name. Its sources live on one object, "AudioController",
/// that survives scene loads. Two channels: sounds (one-shots, sequences and named loops) and
/// music. Everything is muted while GameSettings.IsSoundsEnabled() is false.
/// </summary>
public static class AudioController
{
    /// <summary>
    /// Length in seconds of the clip the last PlaySound(name) started (0 if it was missing);
    /// callers wait on it.
    /// </summary>
    public static float soundsLangthOne;

    static Runner runner;
    static AudioSource music;
    static List<AudioSource> shots = new List<AudioSource>();
    static Dictionary<string, AudioSource> loops = new Dictionary<string, AudioSource>();
    static Dictionary<string, float> loopVolumes = new Dictionary<string, float>();
    static float soundsVolume = 1;
    static float musicVolume = 1;

    public static void PlaySound(string name)
    {
        Holder();
        AudioClip clip = Load(name);
        soundsLangthOne = clip != null ? clip.length : 0;
        if (clip != null)
            Shot(clip);
    }

    /// <summary>
    /// Plays the clips one after another, gap seconds apart.
    /// </summary>
    public static void PlaySound(string[] names, float gap)
    {
        Holder().StartCoroutine(Sequence(names, gap));
    }

    public static void PlaySoundLoop(string name)
    {
        Holder();
        AudioSource source;
        if (loops.TryGetValue(name, out source) && source.isPlaying)
            return;

        AudioClip clip = Load(name);
        if (clip == null)
            return;

        if (source == null)
        {
            source = runner.gameObject.AddComponent<AudioSource>();
            loops[name] = source;
        }
        loopVolumes[name] = 1;
        source.clip = clip;
        source.loop = true;
        source.volume = soundsVolume;
        source.mute = !GameSettings.IsSoundsEnabled();
        source.Play();
    }

    public static void VolumeSound(string name, float volume)
    {
        Holder();
        if (!loops.ContainsKey(name))
            return;

        loopVolumes[name] = volume;
        loops[name].volume = volume * soundsVolume;
    }

    public static void StopSound(string name)
    {
        Holder();
        if (loops.ContainsKey(name))
            loops[name].Stop();
    }

    /// <summary>
    /// Plays the clip (or, when clip is null, the one named) as looping music, unless it is
    /// already playing.
    /// </summary>
    public static void PlayMusic(string name, AudioClip clip)
    {
        Holder();
        if (clip == null)
            clip = Load(name);
        if (clip == null || (music.isPlaying && music.clip.name == clip.name))
            return;

        music.clip = clip;
        music.loop = true;
        music.volume = musicVolume;
        music.mute = !GameSettings.IsSoundsEnabled();
        music.Play();
    }

    /// <summary>
    /// Stops the one-shots still playing and the sequences not yet done; loops and music go on.
    /// </summary>
    public static void Release()
    {
        Holder().StopAllCoroutines();
        foreach (AudioSource source in shots)
        {
            if (source.isPlaying)
                source.Stop();
        }
    }

    /// <summary>
    /// Stops every sound, loops and music too.
    /// </summary>
    public static void ReleaseStreams()
    {
        Release();
        foreach (AudioSource source in loops.Values)
            source.Stop();
        music.Stop();
    }

    public static void SetSoundsVolume(float volume)
    {
        Holder();
        soundsVolume = volume;
        foreach (AudioSource source in shots)
            source.volume = volume;
        foreach (KeyValuePair<string, AudioSource> loop in loops)
            loop.Value.volume = loopVolumes[loop.Key] * volume;
    }

    public static void SetMusicVolume(float volume)
    {
        Holder();
        musicVolume = volume;
        music.volume = volume;
    }

    /// <summary>
    /// The object holding the sources, made on first use and made again (with every setting back
    /// to its start) if it was destroyed.
    /// </summary>
    static Runner Holder()
    {
        if (runner == null)
        {
            GameObject holder = new GameObject("AudioController");
            Object.DontDestroyOnLoad(holder);
            runner = holder.AddComponent<Runner>();
            music = holder.AddComponent<AudioSource>();
            shots.Clear();
            loops.Clear();
            loopVolumes.Clear();
            soundsLangthOne = 0;
            soundsVolume = 1;
            musicVolume = 1;
        }
        return runner;
    }

    static AudioClip Load(string name)
    {
        AudioClip clip = Resources.Load<AudioClip>("Sounds/" + name);
        if (clip == null)
            Debug.LogWarning("AudioController: no clip Sounds/" + name);
        return clip;
    }

    static void Shot(AudioClip clip)
    {
        Holder();
        AudioSource source = shots.Find(s => !s.isPlaying);
        if (source == null)
        {
            source = runner.gameObject.AddComponent<AudioSource>();
            shots.Add(source);
        }
        source.clip = clip;
        source.loop = false;
        source.volume = soundsVolume;
        source.mute = !GameSettings.IsSoundsEnabled();
        source.Play();
    }

    static IEnumerator Sequence(string[] names, float gap)
    {
        for (int i = 0; i < names.Length; i++)
        {
            AudioClip clip = Load(names[i]);
            if (clip != null)
                Shot(clip);
            yield return new WaitForSeconds((clip != null ? clip.length : 0) + gap);
        }
    }

    /// <summary>
    /// Runs the sequences and keeps every source's mute in step with the setting.
    /// </summary>
    class Runner : MonoBehaviour
    {
        void Update()
        {
            bool mute = !GameSettings.IsSoundsEnabled();
            foreach (AudioSource source in GetComponents<AudioSource>())
                source.mute = mute;
        }
    }
}
