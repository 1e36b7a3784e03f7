/*
 * Runs one timed level. Start reads the saved level number and its time limit from PlayerPrefs,
 * and notes how many cars the level starts with. Update counts the timer down and shows the
 * remaining time and the busted count. The level is won when Cars is empty and lost when time runs
 * out, and either way a result scene is loaded. Menu music is turned off while playing and back on
 * when leaving. Pause and the objective popup work by setting Time.timeScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class ScriptManager : MonoBehaviour
{
    private int totalCars;
    /// <summary>
    /// Stays -1 until Start loads the saved level.
    /// </summary>
    private int CurrentLevel = -1;
    private float time;
    public Text timerText;
    public Text bustedCarsText;
    private bool isTriggered;
    public GameObject thiefCar;
    public GameObject bike;
    public GameObject pausedScreen;
    /// <summary>
    /// Update treats an empty list as the win condition.
    /// </summary>
    public List<GameObject> Cars;
    private AudioSource bgMusic;
    private AudioSource clickSound;
	public GameObject objectivePopup;
	public Text objectiveText;

    // Use this for initialization
    void Start()
    {
       bgMusic = GameObject.Find("MusicManager").GetComponent<AudioSource>();
        clickSound = GameObject.Find("SoundManager").GetComponent<AudioSource>();
        bgMusic.enabled=false;

        // Keeps the cars assigned in the Inspector or registered before Start.
        Cars = Cars ?? new List<GameObject>();
        CurrentLevel = PlayerPrefs.GetInt("CurrentCurrentLevel");
        // The time limit is stored per level under "Level{n}Time". A missing key reads as 0, so
        // Update goes straight to the fail branch.
        time = PlayerPrefs.GetFloat("Level" + CurrentLevel + "Time");
        pausedScreen.SetActive(false);
        // Snapshot used for the busted count: 5 cars with 2 left shows "Busted: 3/5".
        totalCars = Cars.Count;
		
    }

	/// <summary>
	/// WaitForSeconds counts scaled time, so it does not advance while Time.timeScale is 0.
	/// </summary>
	IEnumerator obpop()
	{
		yield return new WaitForSeconds(2.5f);
		objectivePopup.SetActive(false);
		
	}
	void objectpopup()
	{
		objectivePopup.SetActive(true);
		// Freezes the game until OK sets timeScale back to 1.
		Time.timeScale=0f;
	}

    // Update is called once per frame
    void Update()
    {
        if (time > 0)
        {

            if (Cars.Count.Equals(0))
            {
                // Music is turned back on before the results scene.
                bgMusic.enabled=true;
				// Advancing the saved level and setting "Level{n+1}Locked" to 0 unlocks the next
				// level. Save flushes both before the scene changes.
				PlayerPrefs.SetInt("CurrentCurrentLevel",CurrentLevel+1);
                PlayerPrefs.SetInt("Level"+(CurrentLevel+1)+"Locked", 0);
                PlayerPrefs.Save();
                Initiate.Fade("levelComplete", Color.black, 2.5f);
            }
            else
            {
                // No zero padding: time 125.7 gives Floor(2.095) = 2 and Floor(5.7) = 5, shown as
                // "Time: 2:5".
                timerText.text = "Time: " + Mathf.Floor(time / 60) + ":" + Mathf.Floor(time % 60);
                // deltaTime is 0 while timeScale is 0, so the timer stops during pause.
                time = time - Time.deltaTime;
            }
            bustedCarsText.text = "Busted: " + (totalCars - Cars.Count) + "/" + totalCars;
        }
        else
        {
            bgMusic.enabled=true;
            Initiate.Fade("LevelFailed", Color.black, 2.5f);
        }

        // Escape only opens the pause screen. Resuming needs a call to TooglePauseScreen(false).
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TooglePauseScreen(true);
        }
    }

	public void Objective()
	{
		// Uses the number of cars left when it is called, not totalCars.
		objectiveText.text=" Catch "+Cars.Count+" Thieves ";
	}

	public void OK()
	{
		objectivePopup.SetActive(false);
		Time.timeScale = 1f;
	}

    public void TooglePauseScreen(bool isPaused)
    {
        clickSound.Play();
        pausedScreen.SetActive(isPaused);
        if (isPaused)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
    public void ReplayGame()
    {
        clickSound.Play();
        Time.timeScale = 1;
        // Time.timeScale is global and stays set across scene loads, so it is reset before
        // reloading.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void MainMenu()
    {
        clickSound.Play();
        Time.timeScale = 1;
        bgMusic.enabled=true;
        Initiate.Fade("MainMenu", Color.black, 2.5f);
    }
}
