/*
 * Drives one persistent pop-up canvas shared by several dialogs. Awake keeps the first instance
 * across scene loads and destroys later copies. Each display method turns on only its own group of
 * buttons, turns the others off, and shows the canvas. OKPressed and the rating handlers hide the
 * canvas again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class PopUpManager : MonoBehaviour
{
    static PopUpManager instance = null;
    public GameObject popUpCanvas;

    public Text popUpHeadingText;
    public Text popUpMessageText;

    public Image okButton;
    public Image appQuitYesButton;
    public Image appQuitNoButton;
    public Image rateYesButton;
    public Image rateLaterButton;
    public Image rateNeverButton;

    private void Awake()
    {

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

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Shows the variant with no buttons and hides it automatically 2.5 s later through
    /// closeAfterDelay.
    /// </summary>
    public void display()
    {
        DisplayPopUp1();
        StartCoroutine(closeAfterDelay());
    }


    IEnumerator closeAfterDelay()
    {
        yield return new WaitForSeconds(2.5f);
        OKPressed();
    }


    /// <summary>
    /// Unlike DisplayPopUp, this also hides the OK button, so the canvas cannot be closed by hand.
    /// Neither method sets the heading or the message, so callers must set the text fields first or
    /// the last text shown remains.
    /// </summary>
    public void DisplayPopUp1()
    {
        appQuitNoButton.gameObject.SetActive(false);
        appQuitYesButton.gameObject.SetActive(false);

        rateYesButton.gameObject.SetActive(false);
        rateLaterButton.gameObject.SetActive(false);
        rateNeverButton.gameObject.SetActive(false);

        okButton.gameObject.SetActive(false);
        popUpCanvas.gameObject.SetActive(true);
    }

    public void DisplayPopUp()
    {
        appQuitNoButton.gameObject.SetActive(false);
        appQuitYesButton.gameObject.SetActive(false);

        rateYesButton.gameObject.SetActive(false);
        rateLaterButton.gameObject.SetActive(false);
        rateNeverButton.gameObject.SetActive(false);

        okButton.gameObject.SetActive(true);
        popUpCanvas.gameObject.SetActive(true);
    }

    public void OKPressed()
    {
        popUpCanvas.gameObject.SetActive(false);
    }

    public void displayApplicationQuitPopup()
    {
        appQuitNoButton.gameObject.SetActive(true);
        appQuitYesButton.gameObject.SetActive(true);

        okButton.gameObject.SetActive(false);

        rateYesButton.gameObject.SetActive(false);
        rateLaterButton.gameObject.SetActive(false);
        rateNeverButton.gameObject.SetActive(false);

        // Fixed text replaces whatever the previous pop-up displayed.
        popUpHeadingText.text = "Alert";
        popUpMessageText.text = "Are you sure you want to quit this game?";
        popUpCanvas.gameObject.SetActive(true);
    }

    public void quitGame()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    public void showRatingPopup()
    {
        rateYesButton.gameObject.SetActive(true);
        rateLaterButton.gameObject.SetActive(true);
        rateNeverButton.gameObject.SetActive(true);

        appQuitNoButton.gameObject.SetActive(false);
        appQuitYesButton.gameObject.SetActive(false);

        okButton.gameObject.SetActive(false);

        popUpHeadingText.text = "RATE THIS GAME";
        popUpMessageText.text = "How do you like this game? Help others by rating it on the AppStore";

        popUpCanvas.gameObject.SetActive(true);
    }


    public void RatingYesPressed()
    {
        // Needs an AdsInappManager in the loaded scenes; the canvas closes after the rate-us
        // request.
        FindObjectOfType<AdsInappManager>().showRateUs();
        popUpCanvas.gameObject.SetActive(false);
    }

    public void RatingNeverPressed()
    {
        // RatingManager reads NeverRate and stops showing the rating prompt once it is 1.
        PlayerPrefs.SetInt("NeverRate", 1);
        PlayerPrefs.Save();
        popUpCanvas.gameObject.SetActive(false);
    }
}
