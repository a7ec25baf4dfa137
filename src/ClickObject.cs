/*
 * Handles a click on a choice sprite by charging game time, recording wrong answers for the score
 * screen and opening the result popup that ButtonClick.Fold later closes. timer runs first,
 * pausing TimerCheck and subtracting minutes from its static clock, so the popup text and the
 * clock are built from the same time and penalty fields. Difficulty comes from Menu's static
 * flags.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ClickObject : MonoBehaviour {
	public Text timertext;

	public bool wrongway;
	public string wrongtext;
	public string wrongTextScore;
	public int time;

	public int easyPenaltyTime;
	public int hardPenaltyTime;

	public GameObject _errorImage;
	public GameObject _errorButton;
	public GameObject _errorText;
    public GameObject _continueButton;
    
	public GameObject Canvas;
    public GameObject _blurImage;
    public GameObject choices;

    public AudioSource ErrorAudio;
    public AudioSource RightAudio;
	OnHovered hovered;

	// Use this for initialization
	void Start () { hovered = GetComponent<OnHovered>(); }

	// Update is called once per frame
	void Update () {
		// Mirrors the clock text that TimerCheck formats on each unpaused frame.
		timertext.text = Menu.stime;
	}

	public void OnMouseUp()
    {
		timer();

		if (wrongway)
		{
            ErrorAudio.Play();
            if (wrongTextScore != "")
            {
                ScoreInfo.wrongAnswers.Add(wrongTextScore);
            } 
            Canvas.GetComponent<Animator>().enabled = false;
			hovered.onHovered = false;
			// With the collider off, this wrong choice gets no further clicks or hover events.
			gameObject.GetComponent<PolygonCollider2D>().enabled = false;
			_errorImage.SetActive(true);
			_errorButton.SetActive(true);
            _blurImage.SetActive(true);
            _errorText.SetActive(true);

            if (Menu._easyLvl)
            {
                // The text shows only the magnitude: an easyPenaltyTime of -5 shows "5 мин." while
                // timer adds 300 s back to the clock.
                int absValue = Math.Abs(easyPenaltyTime);
                _errorText.GetComponent<Text>().text = wrongtext + absValue + " мин.";
            }
            else if (Menu._hardLvl)
            {
                int absValue = Math.Abs(hardPenaltyTime);
                _errorText.GetComponent<Text>().text = wrongtext + absValue + " мин.";
            }

        }
		else
		{
            int absValue;
            if (Menu._easyLvl)
            {
                // A correct choice costs its own time plus the difficulty penalty: time 10 and
                // easyPenaltyTime 5 show 15 min, matching the 900 s that timer removed.
                absValue = Math.Abs(time + easyPenaltyTime);
            }
            else
            {
                absValue = Math.Abs(time + hardPenaltyTime);
            }
            
            _errorText.GetComponent<Text>().text = wrongtext + absValue + " мин.";
            RightAudio.Play();
            _errorImage.SetActive(true);
            _continueButton.SetActive(true);
            _blurImage.SetActive(true);
            _errorText.SetActive(true);
        }
	}

	/// <summary>
	/// Pausing first stops TimerCheck from counting while the popup is open; penalties are minutes,
	/// multiplied by 60 into seconds, and any state other than easy uses the hard penalty.
	/// </summary>
	public void timer()
    {
		TimerCheck.paused = true;
		if (wrongway)
		{
            if (Menu._easyLvl)
            {
                TimerCheck.totalTime = TimerCheck.totalTime - easyPenaltyTime * 60;
            }
            else
            {
                TimerCheck.totalTime = TimerCheck.totalTime - hardPenaltyTime * 60;
            }
		}
		else
		{
            TimerCheck.totalTime = TimerCheck.totalTime - time * 60;
            if (Menu._easyLvl)
            {
                TimerCheck.totalTime = TimerCheck.totalTime - easyPenaltyTime * 60;
            }
            else
            {
                TimerCheck.totalTime = TimerCheck.totalTime - hardPenaltyTime * 60;
            }
		}
	}
}
