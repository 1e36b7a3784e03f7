/*
 * Sets up a fixed starting state when the scene wakes, with the first level and the first player,
 * and keeps a camera index that CHANGECAM cycles through Came. TimeManagement counts LevelTime
 * down into TimerText. Awake fills Player, Attack and LevelTime, and the other methods read or
 * change the shared indexCamera, LevelTime and GameInProcess fields.
 */
using System.Collections.Generic;
using UnityEngine;
using DG;
using UnityEngine.UI;
using SWS;
using DG.Tweening.Core.Easing;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MANGEGAME : MonoBehaviour
{
    [SerializeField] GameObject[] Level;
    [SerializeField] int CurrentLevel;
    public GameObject Player;
    public int playerSelected;
    public GameObject MainCamera;
    public float[] carYangle;
    public GameObject HEALTH;
    public Button Camera;
    public GameObject[] Came;
    private int indexCamera;
    public GameObject Attack;
    public List<GameObject> playersList = new List<GameObject>();
    public bool time;

    [SerializeField] Text TimerText;
    public float LevelTime;
    private bool GameInProcess = true;
    /// <summary>
    /// Level numbers are 1-based, so level 1 uses Level[0]. The time limit comes from the
    /// PlayerPrefs key built from the level number, for example "Level1Time", and PlayerPrefs
    /// returns 0 for a key that was never saved.
    /// </summary>
    void Awake()
    {
        playerSelected = 0;
        CurrentLevel = 1;
        Player = playersList[playerSelected].gameObject;
        Level[CurrentLevel - 1].SetActive(true);
        Attack = Level[CurrentLevel - 1].gameObject;
        LevelTime = PlayerPrefs.GetFloat("Level" + CurrentLevel + "Time");
        Player = playersList[playerSelected];

        Player.SetActive(true);
    }

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Moves to the next camera and wraps around: with three entries, index 2 becomes 3, which
    /// resets to 0. Every camera and listener is switched off before the chosen one is switched on,
    /// so at most one AudioListener is enabled at a time.
    /// </summary>
    public void CHANGECAM()
    {
        indexCamera = indexCamera + 1;
        if (indexCamera >= Came.Length)
        {
            indexCamera = 0;
        }
        for (int i = 0; i < Came.Length; i++)
        {
            // Unity's object check makes destroyed or unassigned entries false, so they are
            // skipped.
            if (Came[i] && Came[i].GetComponent<Camera>())
            {
                Came[i].GetComponent<Camera>().enabled = false;
            }
            if (Came[i] && Came[i].GetComponent<AudioListener>())
            {
                Came[i].GetComponent<AudioListener>().enabled = false;
            }
        }
        if (Came[indexCamera])
        {
            if (Came[indexCamera].GetComponent<Camera>())
            {
                Came[indexCamera].GetComponent<Camera>().enabled = true;
            }
            if (Came[indexCamera].GetComponent<AudioListener>())
            {
                Came[indexCamera].GetComponent<AudioListener>().enabled = true;
            }
        }
    }

    private void TimeManagement()
    {
        if (GameInProcess)
        {

            // Level time runs at 0.7 of real time, so a 60-second limit lasts about 86 real
            // seconds.
            LevelTime -= 0.7f * Time.deltaTime;
            if (LevelTime <= 0)
            {
                LevelTime = 0;
                GameInProcess = false;
            }
        }
        // Formatted as mm:ss, so 75.4 seconds left shows as 01:15.
        string min = Mathf.Floor(LevelTime / 60).ToString("00");
        string sec = Mathf.Floor(LevelTime % 60).ToString("00");
        TimerText.text = min + ":" + sec;
    }
}
