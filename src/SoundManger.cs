using UnityEngine;

/// <summary>
/// Plays the menu's clips through the AudioSource on the same object.
/// </summary>
public class SoundManger : MonoBehaviour
{
    public AudioClip mainMenuClip;
    public AudioClip btnClickClip;
    public AudioClip btnModeClickClip;
    AudioSource source;

    void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    public void MainMenuSound()
    {
        source.PlayOneShot(mainMenuClip);
    }

    public void BtnClickSound()
    {
        source.PlayOneShot(btnClickClip);
    }

    public void BtnModeClickSound()
    {
        source.PlayOneShot(btnModeClickClip);
    }
}
