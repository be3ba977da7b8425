using UnityEngine;

/// <summary>
/// Plays the background music. The setting button switches isBGMMute and the source's mute
/// together; Start applies the flag before the music begins.
/// </summary>
public class SoundManager : MonoBehaviour
{
    [Header("Background Music")]
    public bool isBGMMute;
    public AudioSource BGmusicAudio;

    public static SoundManager instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        BGmusicAudio.mute = isBGMMute;
        BGmusicAudio.Play();
    }
}
