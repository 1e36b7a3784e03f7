/*
 * Runs the in-game pause menu. Escape or the pause button freezes Time.timeScale and switches the
 * music, and the other buttons resume, replay or return to the main menu. Resume and replay
 * restore the song index kept by the mainGamebutton on the same GameObject, so that component must
 * sit beside this one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Utility;

public class MainGameUIManager : MonoBehaviour {

    public GameObject pauseCanvas;

    int levelSelected;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Checking the canvas first means pressing Escape while already paused does not run
            // the pause steps a second time.
            if (!pauseCanvas.gameObject.activeInHierarchy)
            {
                pauseClicked();
            }
        }
    }
    public void pauseClicked()
    {
        // With timeScale at 0, scaled-time waits such as the WaitForSeconds coroutines in
        // mainGamebutton stop until resume sets it back to 1.
        Time.timeScale = 0;
        pauseCanvas.gameObject.SetActive(true);
        GameObject.Find("MusicManager").GetComponent<MusicManager>().currentSong = 0;
        GameObject.Find("MusicManager").GetComponent<MusicManager>().changeMusic11();
        GameObject.Find("MusicManager").GetComponent<AudioSource>().volume = 0.58f;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showInterstitialAd();
    }

    public void resumeClicked()
    {
        GameObject.Find("MusicManager").GetComponent<MusicManager>().currentSong = GetComponent<mainGamebutton>().song;
        GameObject.Find("MusicManager").GetComponent<MusicManager>().changeMusic11();
        pauseCanvas.gameObject.SetActive(false);
        Time.timeScale = 1;
        GetComponent<MANGEGAME>().enabled = true;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();

    }
    public void replayClicked()
    {
        GameObject.Find("MusicManager").GetComponent<MusicManager>().currentSong = GetComponent<mainGamebutton>().song;
        // Time.timeScale is global and carries over when a new scene loads, so it is set back to 1
        // before leaving the scene.
        Time.timeScale = 1;

        Initiate.Fade("Loading", Color.black, 2.0f);
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
    }
    public void mainMenuClicked()
    {
        Time.timeScale = 1;

        Initiate.Fade("MainMenu", Color.black, 2.0f);
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showInterstitialAd();
    }
}
