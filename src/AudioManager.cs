/*
 * Plays four named clips through a single AudioSource, and only while the enable flag is on. The
 * first instance to run Awake becomes the shared instance and survives scene loads; any later one
 * destroys its own object, so reloading a scene does not create a second player.
 */
using UnityEngine;

/// <summary>
/// Singleton that plays the game's sounds, only while enabled.
/// </summary>
public class AudioManager : MonoBehaviour
{
    [SerializeField]
    private AudioSource source;
    [SerializeField]
    private AudioClip move;
    [SerializeField]
    private AudioClip hot;
    [SerializeField]
    private AudioClip cool;
    [SerializeField]
    private AudioClip success;

    /// <summary>
    /// This is false until Enable(true) is called, so every Play call is silent before then.
    /// </summary>
    private bool enable;

    public static AudioManager instance = null;

    // Use this for initialization
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
            Destroy(gameObject);
    }

    public void Enable(bool enable)
    {
        this.enable = enable;
    }

    public void PlayMove()
    {
        Play(move);
    }

    public void PlayHot()
    {
        Play(hot);
    }

    public void PlayCool()
    {
        Play(cool);
    }

    public void PlaySuccess()
    {
        Play(success);
    }

    void Play(AudioClip clip)
    {
        if (enable)
        {
            source.PlayOneShot(clip);
        }
    }
}
