/*
 * Keeps one persistent cooldown that blocks ads for a set time and carries over while the app is
 * closed. StartTimer clears AdsEnable and runs UpdateTimer, which counts Minute:Second down once a
 * second and enables ads again after zero. SetSleepTime stores the current time and the remaining
 * minutes and seconds in PlayerPrefs. AwakeGetSleepTime and GetSleepTime read those values back,
 * subtract the time spent away, and mark the stored time as used.
 */
using UnityEngine;
using System.Collections;

public class MenuAdsTimer : MonoBehaviour {	
	private static MenuAdsTimer _shared = null;
	public static MenuAdsTimer Shared
	{
		get
		{
			return _shared;
		}
	}

	public int Minute;
	public int Second;

	public bool AdsEnable = true;
	public bool RunFirstTime;
	public bool RunTimer;

	void Awake()
	{
		// Ads start enabled; AwakeGetSleepTime below turns them off again if a saved cooldown
		// still has time left.
		AdsEnable = true;

		if (_shared == null)
		{
			DontDestroyOnLoad(gameObject);
			_shared = this;
		}
		
		else if (_shared != this)
		{
			Destroy (gameObject);
		}

		AwakeGetSleepTime();
	}
	
	public void SetTimer()
	{
		//3분 Ads사용불가능
		Minute = 3;
		Second = 0;
	}
	
	public void StartTimer()
	{
		RunTimer = true;
		AdsEnable = false;
		
		StartCoroutine(UpdateTimer());
	}
	
	public void SetSleepTime()
	{
		PlayerPrefs.SetString("LastPlayTime",System.DateTime.Now.ToBinary()+"");

		PlayerPrefs.SetInt("CurrentLeftMin",Minute);
		PlayerPrefs.SetInt("CurrentLeftSec",Second);
	}
	
	public void AwakeGetSleepTime()
	{
		var checkKey = PlayerPrefs.GetString("LastPlayTime","NULL");
		
		if(checkKey == "NULL")
		{
			return;
		}
		
		// The stored string is the DateTime.ToBinary value written by SetSleepTime, or "0" once a
		// read has consumed it.
		long currentTimeNum=System.Convert.ToInt64(PlayerPrefs.GetString("LastPlayTime"));
		
		int sleepSec=0; 
		
		// A zero stamp means the remaining time was already adjusted, so no elapsed time is
		// subtracted again.
		if (currentTimeNum!=0)
		{
			var curTime = System.DateTime.Now;
			var oldDate = System.DateTime.FromBinary(currentTimeNum);
			
			print("oldDate: "+oldDate);
			System.TimeSpan difference = curTime.Subtract(oldDate);
			
			print("Difference: " + difference.TotalSeconds);
			sleepSec = (int)difference.TotalSeconds;
		}
		
		int TempTime = 0;
		
		TempTime += PlayerPrefs.GetInt("CurrentLeftMin") * 60;
		TempTime += PlayerPrefs.GetInt("CurrentLeftSec");

		Debug.Log("TempTime : " + TempTime);

		// Example: 2:30 left is 150 s; after 40 s away, 110 s remain, giving Minute 1 and Second
		// 50.
		TempTime -= sleepSec;
		
		if(TempTime <= 0)
		{
			AdsEnable = true;
		}
		
		else
		{
			Minute = TempTime/60;
			Second = TempTime%60;
		}

		PlayerPrefs.SetString("LastPlayTime","0");

		// Only a cooldown with time left runs on; an expired one leaves ads enabled.
		if(TempTime > 0)
			StartTimer();
	}

	public void GetSleepTime()
	{
		var checkKey = PlayerPrefs.GetString("LastPlayTime","NULL");
		
		if(checkKey == "NULL")
		{
			return;
		}
		
		long currentTimeNum=System.Convert.ToInt64(PlayerPrefs.GetString("LastPlayTime"));
		
		int sleepSec=0; 
		
		if (currentTimeNum!=0)
		{
			var curTime = System.DateTime.Now;
			var oldDate = System.DateTime.FromBinary(currentTimeNum);
			
			print("oldDate: "+oldDate);
			System.TimeSpan difference = curTime.Subtract(oldDate);
			
			print("Difference: " + difference.TotalSeconds);
			sleepSec = (int)difference.TotalSeconds;
		}
		
		int TempTime = 0;
		
		TempTime += PlayerPrefs.GetInt("CurrentLeftMin") * 60;
		TempTime += PlayerPrefs.GetInt("CurrentLeftSec");

		Debug.Log("TempTime : " + TempTime);

		// Unlike the Awake version, this only updates the numbers and leaves AdsEnable and the
		// timer coroutine alone.
		TempTime -= sleepSec;
		
		if(TempTime <= 0)
		{
			// Nothing is left, so the running timer ends the cooldown on its next tick.
			Minute = 0;
			Second = 0;
		}
		
		else
		{
			Minute = TempTime/60;
			Second = TempTime%60;
		}

		PlayerPrefs.SetString("LastPlayTime","0");
	}
		
	public IEnumerator UpdateTimer()
	{
		while(RunTimer == true)
		{
			yield return new WaitForSeconds(1.0f);
		
			if(AdsEnable == false)
			{
				// Each tick removes one second; when Second drops below 0 a minute is borrowed, so
				// 1:00 becomes 0:59.
				Second--;
			
				if(Second < 0)
				{
					Minute--;
				
					// From 0:00 the next tick gives Minute -1, which enables ads and ends the
					// loop.
					if(Minute < 0)
					{
						AdsEnable = true;
						RunTimer = false;
					}
			
					else
					{
						Second = 59;
					}
				}
			}
		}
		
		yield return null;
	}
}
