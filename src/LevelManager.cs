/*
 * Activates the object for the saved level in a scene, and loads a result scene three seconds
 * after a win or a loss.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{

    public GameObject[] Level;
    public int CurrentLevel;
    public GameObject SpawnPoint;
    public GameObject TutorialPanel;

    public bool tempMeetup;
    public int NoOfFollowers;
    public GameObject ArmyQuantity;
    public Text ArmyQuantityText;
    public int Gems;

    public int lastLevelEnemies;
    public int EnemiesKilled;

    [SerializeField]
    Image PlayerHealthBar;
    [SerializeField]
    GameObject BagButton;

    public bool StartGame = true;
    public float playerHealthValue = 1f;

    void Start()
    {
        // The stored level is 1-based and must lie between 1 and Level.Length, because it indexes
        // Level[CurrentLevel-1]; a missing key reads as 0.
        CurrentLevel = PlayerPrefs.GetInt("CurrentCurrentLevel");
        SpawnPoint = Level[CurrentLevel-1].transform.Find("SpawnPoint").gameObject;


        if (CurrentLevel == 1)
        {
            StartTheGame();
        }
        else
        {
            StartGame = true;
        }
    }

    void StartTheGame()
    {
        Level[CurrentLevel-1].SetActive(true);
    
    }

    /// <summary>
    /// Both coroutines run only through StartCoroutine; the 3 s wait comes before loading build
    /// index 5 (complete) or 6 (failed).
    /// </summary>
    public IEnumerator LevelComplete()
    {
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene(5);
    }

    public IEnumerator LevelFailed()
    {
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene(6);
    }

}
