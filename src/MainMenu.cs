/*
 * Runs a text main menu with an options panel where two buttons step the sound-effect and music
 * volumes through eleven levels, shown as n/10 and stored in AudioManager's static volume values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{

    public Text sfxVolText;
    public Text musicVolText;
    public GameObject main;
    public GameObject options;
    public AudioClip sfxText;

    /// <summary>
    /// These initializers read AudioManager when the component is created; Start reads the values
    /// again and writes the labels.
    /// </summary>
    private int sfxVolumeInt = Mathf.CeilToInt(AudioManager.sfxVolume * 10);
    private int musicVolumeInt = Mathf.CeilToInt(AudioManager.musicVolume * 10);

    // Use this for initialization
    void Start()
    {
        // CeilToInt rounds a stored 0.75 up to 8, so a volume between steps shows the next level
        // up.
        sfxVolumeInt = Mathf.CeilToInt(AudioManager.sfxVolume * 10);
        sfxVolText.text = string.Format(">sfx volume: {0}/10", sfxVolumeInt);
        musicVolumeInt = Mathf.CeilToInt(AudioManager.musicVolume * 10);
        musicVolText.text = string.Format(">music volume: {0}/10", musicVolumeInt);
        // Music stays stopped while the menu scene runs.
        AudioManager.StopMusic();
    }

    public void OpenOptions()
    {
        // Shows one panel and hides the other; BackToMain reverses it.
        options.SetActive(true);
        main.SetActive(false);
    }

    public void BackToMain()
    {
        main.SetActive(true);
        options.SetActive(false);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void SetSfxVolume()
    {
        // Adds one step and wraps with % 11, so presses cycle 0, 1, ..., 10 and then back to 0.
        sfxVolumeInt += 1;
        sfxVolumeInt %= 11;
        AudioManager.sfxVolume = sfxVolumeInt / 10.0f;
        // Plays sfxText once the new volume is stored.
        AudioManager.PlayClip(sfxText, true, false);
        sfxVolText.text = string.Format(">sfx volume: {0}/10", sfxVolumeInt);
    }

    public void SetMusicVolume()
    {
        // Same cycle as the sound-effect setting, with no sample clip played.
        musicVolumeInt += 1;
        musicVolumeInt %= 11;
        AudioManager.musicVolume = musicVolumeInt / 10.0f;
        musicVolText.text = string.Format(">music volume: {0}/10", musicVolumeInt);
    }
}
