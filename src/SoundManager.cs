/*
 * Keeps one click-sound player alive across scenes, using the same Awake singleton pattern as
 * MusicManager. playSound plays soundToPlay. pausesound and sound mute and unmute the source,
 * while the menu toggles its enabled flag instead.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip soundToPlay;
   
	private static SoundManager instance = null;

    void Awake()
    {

        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }


    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        if (instance == this) instance = null;
    }
    /// <summary>
    /// The clip is set again on every call. Play restarts it if it is already playing.
    /// </summary>
    public void playSound()
    {
        GetComponent<AudioSource>().clip=soundToPlay;
        GetComponent<AudioSource>().Play();

    }

public void pausesound()
    {
        GetComponent<AudioSource>().mute = true;
    }

public void sound()
    {
        GetComponent<AudioSource>().mute = false;
    }

}
