/*
 * Handles the mode select screen. select saves the chosen mode under "Currentmode" and fades to
 * "LevelSelect". BackToMain, also called on Escape, fades to "MainMenu". Both play a click first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class modeselect : MonoBehaviour {


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {


        if (Input.GetKeyDown(KeyCode.Escape))
        {

            BackToMain();
        }

    }
/// <summary>
/// The mode number comes from the caller, e.g. a button's argument. Save flushes it before the
/// scene change.
/// </summary>
public void select(int mode)
    {
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        PlayerPrefs.SetInt("Currentmode", mode);
        PlayerPrefs.Save();
		Initiate.Fade("LevelSelect", Color.black, 2.0f);
    }

public void BackToMain()
    {
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
       Initiate.Fade("MainMenu", Color.black, 2.0f);
    }

}
