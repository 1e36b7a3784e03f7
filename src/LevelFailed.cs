/*
 * The level-failed screen. On start it resets the music to song 0 at volume 0.58, closes the popup
 * and shows an interstitial ad, and it saves no progress. Its buttons go to the main menu, replay
 * the level, or open more apps.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelFailed : MonoBehaviour {
    void Start () {
        GameObject.Find("MusicManager").GetComponent<MusicManager>().currentSong = 0;
        GameObject.Find("MusicManager").GetComponent<AudioSource>().volume = 0.58f;
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().OKPressed();
        GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showInterstitialAd();
        
    }

        public void mainMenuClicked(){
        Time.timeScale = 1;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        Initiate.Fade("MainMenu", Color.black, 3.0f);
    }

    /// <summary>
    /// CurrentCurrentLevel is left as it was, so the Loading scene gets the same saved level.
    /// </summary>
    public void replayClicked(){
        Time.timeScale = 1;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        Initiate.Fade("Loading", Color.black, 3.0f);
    }

    public void MoreGamesPressed(){
        Time.timeScale = 1;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showMoreApps();
    }
}
