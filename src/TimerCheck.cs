/*
 * Counts down the level clock in a static float of seconds shared with ClickObject and
 * ButtonClick, starting from Menu's carried-over hours, minutes and seconds less pasteMinutes. On
 * each unpaused frame it ticks, unless startPaused is set, and writes the split values and
 * formatted text back to Menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TimerCheck : MonoBehaviour {

	public bool startPaused;
	public static bool paused;
	public static float totalTime;
	public int pasteMinutes;

	// Use this for initialization
	void Start () 
	{
		
		totalTime = Menu.genHours * 3600  +  Menu.genMinutes * 60 + Menu.genSeconds;
		totalTime = totalTime - pasteMinutes * 60;
	}
	// Update is called once per frame
	void Update () 
	{
		if(paused == false)
		{

			if(startPaused==false)
			{
				totalTime -= Time.deltaTime;
			}

			UpdateLevelTimer(totalTime);

		}
	}

	public void UpdateLevelTimer(float totalSeconds)
	{
		int hours = Mathf.FloorToInt(totalSeconds/3600);
		int minutes = Mathf.FloorToInt(totalSeconds/60)-hours*60;
		// For example, 3725.6 s gives 1 h, 62 - 60 = 2 min and 5.6 rounded to 6 s, which formats
		// as "01:02:06"; a remainder of 59.6 rounds to 60, which the checks below carry into the
		// minutes.
		int seconds = Mathf.RoundToInt(totalSeconds%60);
		Menu.genMinutes = minutes;
		Menu.genSeconds = seconds;
		Menu.genHours = hours;



		if(seconds == 60)
		{
			seconds = 0;
			minutes = minutes+1;
		}
		if(minutes == 60)
		{
			minutes = 0;
			hours = hours+1;
		}
        if (totalTime < 0)
        {
            SceneManager.LoadScene(10);
			Destroy(gameObject);
        }

        string formatTime = hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
		Menu.stime = formatTime;
	} 
}
