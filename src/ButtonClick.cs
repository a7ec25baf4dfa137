/*
 * Button handlers that close the answer popup opened by ClickObject and move between scenes,
 * sharing TimerCheck's static paused flag and clock. A click pauses the timer; Fold resumes it and
 * brings back the choices, while LoadScene picks its target from Scene3Logic.sceneToLoad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonClick : MonoBehaviour
{
    public GameObject _errorImage;
    public GameObject _errorButton;
    public GameObject _errorText;

    public GameObject _continueImage;
    public GameObject _blurImage;
    public GameObject choices;

    public int SceneID;
    public int sceneID2;

    public void Fold()
    {
        // TimerCheck stops checking the clock while paused, so a penalty that pushed time below
        // zero is caught here and sends play to scene 10 instead of resuming.
        if (TimerCheck.totalTime < 0)
        {
            SceneManager.LoadScene(10);
            return;
        }
        TimerCheck.paused = false;

        _continueImage.SetActive(false);
        _errorImage.SetActive(false);
        _errorButton.SetActive(false);
        _blurImage.SetActive(false);
        _errorText.SetActive(false);
        choices.SetActive(true);
    }

    public void LoadScene()
    {
        TimerCheck.paused = false;

        // sceneToLoad stays 0 unless a Scene3Logic object was clicked, which sets it to 1 and
        // selects sceneID2.
        if (Scene3Logic.sceneToLoad == 0)
        {
            SceneManager.LoadScene(SceneID);
        }
            
        else if (Scene3Logic.sceneToLoad == 1)
        {
            SceneManager.LoadScene(sceneID2);
        }
            
    }

    /// <summary>
    /// Resumes the timer, which Fold leaves paused when time ran out, and loads the start menu.
    /// </summary>
    public void LoadStart()
    {
        TimerCheck.paused = false;
        SceneManager.LoadScene(0);
    }
}
