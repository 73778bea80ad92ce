/*
 * Regenerates lives on a 15-minute clock. Once started, CheckTime runs every second and compares
 * the current time with the saved time of the last lost life. It adds one life per full 900
 * seconds up to the cap, then shows either the countdown or the life count. Clock changes are
 * written back with Save.PlayerPrefs.
 */
using UnityEngine;
using TMPro;
using System;

public class Timer : MonoBehaviour {

	public TextMeshProUGUI myTimeTxt;
	public GameObject Hearth;
	
	private DateTime timouse;
	private DateTime timouseRemain;

	private System.IFormatProvider cultureInfoObject;

	private int elapsedSeconds = 0;
	private int timeRemain = 900;

    void Start()
    {
		StartTimer();

		timeRemain = Main.newTimer;
		
		timouse = DateTime.Now;
		timouseRemain = DateTime.Now;
    }

	public void StopTimer()
	{
		CancelInvoke("CheckTime");
	}

	public void StartTimer()
	{
		InvokeRepeating("CheckTime",0f,1f);
	}

    private void CheckTime()
    {
    	// The cap is 5 lives, or 10 in an upgraded game.
    	int maxLife = 5;
		
		if(Main.UpgradedGame)
		{
			maxLife = 10;
		}
		
    	if(Main.Life < maxLife)
    	{
            // lastLostLife is saved as a time-of-day string, so parsing takes today's date; a time
            // later in the day than now was stamped the day before.
            DateTime oldDate = DateTime.Parse(Main.lastLostLife, cultureInfoObject);
        	DateTime newDate = DateTime.Now;
			if(oldDate > newDate) oldDate = oldDate.AddDays(-1);

			TimeSpan elapsed = (newDate) - oldDate;
        	elapsedSeconds = (int)elapsed.TotalSeconds;
        	
        	// 130 s elapsed leaves 770, shown as 12:50; 2000 s grants two lives by integer
        	// division.
        	timeRemain = 900-elapsedSeconds;
        	
			int livesDue = elapsedSeconds/900;

			TimeSpan untilNext = TimeSpan.FromSeconds( timeRemain );

			string answer = string.Format("{0:D2}:{1:D2}", 
			                    untilNext.Minutes, 
			                    untilNext.Seconds);

        	if(livesDue>=1)
        	{
				Main.Life += livesDue;
				
				if(Main.Life >maxLife)
				{
					Main.Life = maxLife;
				}

				UIMain.Instance.ShowHappyFace();
				
				Hearth.SetActive(false);

				GetComponent<TextMeshProUGUI>().text = string.Empty+Main.Life;

				// Below the cap the clock restarts from now, so the next life counts from this
				// moment.
				if(Main.Life < maxLife)
				{
					Main.newTimer = 900;
					Main.lastLostLife = System.DateTime.Now.ToLongTimeString();
					Save.PlayerPrefs();
				}
        	}
        	else
        	{
        		myTimeTxt.text = answer;
        	}
			
			// Above 900 remaining means the stored time is in the future; the clock is reset.
			if(timeRemain > 900)
			{
				Main.newTimer = 900;
				Main.lastLostLife = System.DateTime.Now.ToLongTimeString();
				Save.PlayerPrefs();
			}
		}
		else
		{
			// At the cap no countdown is shown.
			myTimeTxt.text = string.Empty;

			GetComponent<TextMeshProUGUI>().text = string.Empty+Main.Life;
		}
    }
}
