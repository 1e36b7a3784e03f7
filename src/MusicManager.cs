/*
 * Keeps one music player alive across scene loads. Awake keeps the first instance, marks it
 * DontDestroyOnLoad and destroys any later copy straight away. OnDestroy clears the static
 * reference only when the owner goes. Whenever the source is not playing, Update starts
 * songs[currentSong]. A finished clip therefore repeats, and only changeMusic moves to the next
 * song.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public AudioClip[] songs;
    public int currentSong;
    public bool volume;
    private static MusicManager instance = null;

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

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);

    }


    // Update is called once per frame
    void Update()
    {


        if (GetComponent<AudioSource>().isPlaying == false)
        {
            // Wraps an index set past the end, e.g. currentSong 3 with 3 songs becomes 0.
            currentSong %= songs.Length;
            GetComponent<AudioSource>().clip = songs[currentSong];
            GetComponent<AudioSource>().Play();

        }

    }

    void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    public void pauseMusic()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
    }
    public void resumeMusic()
    {
        gameObject.GetComponent<AudioSource>().enabled = true;
    }
    public void changeMusic()
    {
        GetComponent<AudioSource>().Stop();
        // Advances to the next song, wrapping from the last to the first: with 3 songs, 2 becomes
        // 0.
        if (currentSong < songs.Length - 1)
        {
            currentSong++;
        }
        else
        {
            currentSong = 0;
        }
        GetComponent<AudioSource>().clip = songs[currentSong];
        GetComponent<AudioSource>().Play();

    }
    /// <summary>
    /// Restarts the current song from the beginning without changing the index.
    /// </summary>
    public void changeMusic11()
    {
        GetComponent<AudioSource>().Stop();

        GetComponent<AudioSource>().clip = songs[currentSong];
        GetComponent<AudioSource>().Play();
    }
}
