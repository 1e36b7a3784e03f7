/*
 * The level-select menu. The player picks a difficulty panel and then a level. CheckLock re-reads
 * every lock icon from PlayerPrefs each frame. A level opens only when its LevelNLocked key is 0:
 * it is stored as CurrentCurrentLevel, and the scene fades to player select or to loading,
 * depending on playerselect. The medium and hard buttons test whether midlock and higlock are
 * active, so they depend on that per-frame refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SelectLevel : MonoBehaviour {
    [Header("select difficulty")]
    public GameObject modeobject;
    public GameObject easy, medium, Hard;

    [Header("Select Level Variables")]
    public GameObject[] levelObjects;
    public GameObject[] levelLocks;
    public bool playerselect;
    public GameObject midlock , higlock;

    void Start () {
        GameObject.Find("MusicManager").GetComponent<MusicManager>().currentSong = 0;
    }
	
	void Update () {
		CheckLock();
	}

    public void LevelSelected(int num){
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        // GetInt returns 0 for a missing key, so a level whose key was never written counts as
        // unlocked. Any stored value other than 0 or 1 does nothing.
        if(PlayerPrefs.GetInt("Level" + (num) + "Locked") == 0){
        PlayerPrefs.SetInt("CurrentCurrentLevel", num);
        PlayerPrefs.Save();

        if(playerselect){
            Initiate.Fade("PlayerSelect", Color.black, 2.0f);
        }else if(!playerselect){
            Initiate.Fade("Loading", Color.black, 2.0f);
        }
        GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showInterstitialAd();
    }else if (PlayerPrefs.GetInt("Level" + (num) + "Locked") == 1){
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Sorry";
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "This level is locked. Please complete previous levels to unlock this level";
    }
    }

    void CheckLock(){
        for (int i = 0; i < levelLocks.Length; i++)
        {
            // levelLocks is zero-based while the keys start at Level1, so index i shows the lock
            // for Level(i+1).
            if (PlayerPrefs.GetInt("Level" + (i + 1) + "Locked") == 0 )
            {
                levelLocks[i].SetActive(false);
            }

            if (PlayerPrefs.GetInt("Level" + (i + 1) + "Locked") == 1)
            {
                levelLocks[i].SetActive(true);
            }
        }

        // Unlocking level 7 opens medium and keeps hard locked. The level 13 check runs after it
        // and opens both, so their order matters. If neither key is 0, the two difficulty locks
        // keep their current state.
        if(PlayerPrefs.GetInt("Level"+7+"Locked")==0){
            midlock.SetActive(false);
            higlock.SetActive(true);
            
        }
        if(PlayerPrefs.GetInt("Level"+13+"Locked")==0){
            midlock.SetActive(false);
             higlock.SetActive(false);
        }
    }

    /// <summary>
    /// Back goes to the PlayerSelect scene, not to the difficulty panel, and also shows an
    /// interstitial ad.
    /// </summary>
    public void LevelBackPressed(){
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
            Initiate.Fade("PlayerSelect", Color.black, 2.0f);
            GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showInterstitialAd();
        }
    
    /// <summary>
    /// Easy is never locked, so it opens with no check.
    /// </summary>
    public void easybut(){
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        modeobject.SetActive(false);
        
        easy.SetActive(true);
        
    }
    public void midbut(){
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        // midlock's state is the one CheckLock set from Level7Locked, and higlock below is set the
        // same way from levels 7 and 13.
        if(!midlock.activeSelf){
            modeobject.SetActive(false);
            medium.SetActive(true);
        }
        else if(midlock.activeSelf){
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Sorry";
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "Please Complete the Previous Difficulty Level";
        }
        
    }
    public void hardbut(){
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        if(!higlock.activeSelf){
            modeobject.SetActive(false);
            Hard.SetActive(true);
        }else if(higlock.activeSelf){
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Sorry";
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "Please Complete the Previous Difficulty!";
                 
        }
        
    }
    /// <summary>
    /// Returns to the difficulty picker and hides all three level panels, whichever one was open.
    /// </summary>
    public void backbut(){
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        modeobject.SetActive(true);
        easy.SetActive(false);
        medium.SetActive(false);
        Hard.SetActive(false);
    }

}
