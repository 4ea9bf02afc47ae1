using System.Collections.Generic;
using UnityEngine;
using Gallanix;

/// <summary>
/// The game's music and sound effects. Music plays looped on one source; each clip gets a source of
/// its own, removed when the clip ends unless it loops.
/// </summary>
public static class AudioManager {
    // 0 to 1; the main menu shows them in tenths.
    public static float sfxVolume = 1;
    public static float musicVolume = 1;

    static AudioSource musicSource;
    static List<AudioSource> sources = new List<AudioSource>();

    public static void PlayMusic(AudioClip clip) {
        if (musicSource == null)
            musicSource = new GameObject("Music").AddComponent<AudioSource>();
        musicSource.clip = clip;
        musicSource.loop = true;
        musicSource.volume = musicVolume;
        musicSource.Play();
    }

    public static void StopMusic() {
        if (musicSource != null)
            musicSource.Stop();
    }

    public static AudioSource PlayClip(AudioClip clip, bool randomPitch = false, bool loop = false) {
        AudioSource source = new GameObject("Sound: " + clip.name).AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = sfxVolume;
        source.loop = loop;
        // Varies the pitch a little so repeated sounds do not all sound the same.
        if (randomPitch)
            source.pitch = Nyx.Range(0.9f, 1.1f);
        source.Play();
        sources.Add(source);
        if (!loop)
            Object.Destroy(source.gameObject, clip.length);
        return source;
    }

    public static AudioSource PlayClip(AudioClip clip, Vector3 position, bool randomPitch = false, bool loop = false) {
        AudioSource source = PlayClip(clip, randomPitch, loop);
        source.transform.position = position;
        return source;
    }

    /// <summary>
    /// Stops and removes every source PlayClip started, and stops the music.
    /// </summary>
    public static void Reset() {
        foreach (AudioSource source in sources)
            if (source != null) {
                source.Stop();
                Object.Destroy(source.gameObject);
            }
        sources.Clear();
        StopMusic();
    }
}
