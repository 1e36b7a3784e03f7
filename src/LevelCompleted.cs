/*
 * The level-complete screen. On start it sets the music to song 0 at volume 0.58, closes the
 * popup, unlocks the next level in PlayerPrefs and shows an interstitial ad. Its buttons go to the
 * main menu, replay the level, or move on to the next level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelCompleted : MonoBehaviour {
    int levelCleared;
    void Start () {
        GameObject.Find("MusicManager").GetComponent<MusicManager>().currentSong = 0;
        GameObject.Find("MusicManager").GetComponent<AudioSource>().volume = 0.58f;
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().OKPressed();
        levelCleared = PlayerPrefs.GetInt("CurrentCurrentLevel");
        // With CurrentCurrentLevel 5, levelCleared becomes 6 and Level6Locked is set to 0, which
        // SelectLevel reads as unlocked.
        levelCleared = levelCleared + 1;
        PlayerPrefs.SetInt("Level" +  levelCleared + "Locked" , 0);
        PlayerPrefs.Save();
        GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showInterstitialAd();

    }

    public void mainMenuClicked(){
        // timeScale is global and persists across scene loads, so it is put back to 1 before
        // leaving.
        Time.timeScale = 1;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        Initiate.Fade("MainMenu", Color.black, 3.0f);
    }

    public void replayClicked(){
        Time.timeScale = 1;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        Initiate.Fade("Loading", Color.black, 3.0f);
    }

    public void nextMissionClicked(){
        Time.timeScale = 1;
        // After level 18 levelCleared is 19, so it is capped and level 18 is stored and loaded
        // again.
        if(levelCleared > 18){
            levelCleared = 18;
        }
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        PlayerPrefs.SetInt("CurrentCurrentLevel", levelCleared);
        PlayerPrefs.Save();
        Initiate.Fade("Loading", Color.black, 3.0f);
    }

}
