/*
 * Shows the rating pop-up when scene build index 1 starts and at least five minutes have passed
 * since the stored time, unless the player chose never to rate.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RatingManager : MonoBehaviour
{
    void Awake()
    {
       
    }
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt("NeverRate")==0)
        {
            // The first-run flag stamps the reference time only once, so elapsed time counts from
            // the first launch.
            if (PlayerPrefs.GetInt("GettingFirstInstance")==0)
            {
                PlayerPrefs.SetString("oldDateTime", DateTime.Now.ToString());
                PlayerPrefs.SetInt("GettingFirstInstance", 1);
                PlayerPrefs.Save();
            }

            DateTime oldDate = Convert.ToDateTime(PlayerPrefs.GetString("oldDateTime"));
            DateTime newDate = DateTime.Now;
            TimeSpan difference = newDate - oldDate;

            Scene currentScene = SceneManager.GetActiveScene();
            if (currentScene.buildIndex==1 )
            {
                // Example: stamped at 10:00, scene starts at 10:07; 7 minutes is at least 5, so
                // the pop-up shows and the stamp resets to 10:07.
                if (difference.TotalMinutes >= 5 )
                {
                    PopUpManager tempPopup = GameObject.Find("PopupCanvas").GetComponent<PopUpManager>();
                    tempPopup.showRatingPopup();
                    PlayerPrefs.SetString("oldDateTime", newDate.ToString());

                }
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
