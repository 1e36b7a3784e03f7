/*
 * Keeps one object alive across scene loads and, on the game's first run, writes default saved
 * settings. Awake registers the first instance and destroys any later copy before that copy's
 * Start can run. Start seeds PlayerPrefs only once, guarded by a marker key. OnDestroy frees the
 * static slot.
 */
using UnityEngine;

public class GlobalGameObject : MonoBehaviour
{
    static GlobalGameObject instance = null;

    void Awake()
    {
        // A copy that arrives with a later scene is destroyed at once, so the first instance
        // survives.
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
    // Start is called before the first frame update
    void Start()
    {
        // The presence of the marker key alone skips seeding, so values the player has already
        // changed are never overwritten.
        if (PlayerPrefs.HasKey("settingsDone0040"))
        {

        }

        else
        {
            PlayerPrefs.SetInt("settingsDone0040",24179);
            // Per-level times fall from 60 for level 1 to 25 from level 12 onward.
            PlayerPrefs.SetFloat("Level1Time", 60);
            PlayerPrefs.SetFloat("Level2Time", 55);
            PlayerPrefs.SetFloat("Level3Time", 50);
            PlayerPrefs.SetFloat("Level4Time", 45);
            PlayerPrefs.SetFloat("Level5Time", 40);
            PlayerPrefs.SetFloat("Level6Time", 35);
            PlayerPrefs.SetFloat("Level7Time", 35);
            PlayerPrefs.SetFloat("Level8Time", 35);
            PlayerPrefs.SetFloat("Level9Time", 30);
            PlayerPrefs.SetFloat("Level10Time", 30);
            PlayerPrefs.SetFloat("Level11Time", 30);
            PlayerPrefs.SetFloat("Level12Time", 25);
            PlayerPrefs.SetFloat("Level13Time", 25);
            PlayerPrefs.SetFloat("Level14Time", 25);
            PlayerPrefs.SetFloat("Level15Time", 25);
            PlayerPrefs.SetFloat("Level16Time", 25);
            PlayerPrefs.SetFloat("Level17Time", 25);
            PlayerPrefs.SetFloat("Level18Time", 25);
            // 0 marks a level as unlocked: only level 1 starts open, and levels 2 to 18 start
            // locked.
            PlayerPrefs.SetInt("Level1Locked", 0);
            PlayerPrefs.SetInt("Level2Locked", 1);
            PlayerPrefs.SetInt("Level3Locked", 1);
            PlayerPrefs.SetInt("Level4Locked", 1);
            PlayerPrefs.SetInt("Level5Locked", 1);
            PlayerPrefs.SetInt("Level6Locked", 1);
            PlayerPrefs.SetInt("Level7Locked", 1);
            PlayerPrefs.SetInt("Level8Locked", 1);
            PlayerPrefs.SetInt("Level9Locked", 1);
            PlayerPrefs.SetInt("Level10Locked", 1);
            PlayerPrefs.SetInt("Level11Locked", 1);
            PlayerPrefs.SetInt("Level12Locked", 1);
            PlayerPrefs.SetInt("Level13Locked", 1);
            PlayerPrefs.SetInt("Level14Locked", 1);
            PlayerPrefs.SetInt("Level15Locked", 1);
            PlayerPrefs.SetInt("Level16Locked", 1);
            PlayerPrefs.SetInt("Level17Locked", 1);
            PlayerPrefs.SetInt("Level18Locked", 1);
            PlayerPrefs.SetInt("Player1", 0);
            PlayerPrefs.SetInt("Player2", 1);
            PlayerPrefs.SetInt("Player3", 2);
            PlayerPrefs.SetInt("Player4", 3);
            PlayerPrefs.SetInt("enemyscore", 0);
            PlayerPrefs.SetInt("playerscore", 0);
            // Writes the seeded values to storage now instead of waiting for the application to
            // quit.
            PlayerPrefs.Save();
        }
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        // Only the registered instance clears the slot, so destroying a duplicate leaves the live
        // one registered.
        if (instance == this)
        {
            instance = null;
        }
    }
}
