/*
 * Schedules one local notification on Android at startup. The first instance survives scene loads.
 * It gathers the launch dates stored in Prefs plus one fixed date, and takes the first date in
 * list order that is still in the future. It then asks a native Java class to post a notification
 * 12 hours after that date, with the title and label at the same index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ManagerLocalPush : MonoBehaviour {

	public static ManagerLocalPush Instance {get; private set;}

	private const int HOUR_TO_PUSH = 12;

	private List<System.DateTime> launchDate;
	private AndroidJavaObject nativeObj;
	private static readonly string[] PUSH_TITLE = {"Barbie e o portal secreto", 
												   "Barbie e o portal secreto", 
												   "Barbie e o portal secreto", 
												   "Barbie e o portal secreto", 
												   "Barbie e o portal secreto", 
												   "Barbie e o portal secreto"};
	private static readonly string[] PUSH_LABEL = {"Desbloqueie a fada Nori", 
												   "Desbloqueie a sereia Romy",
												   "Desbloqueie o Bounser",
												   "Desbloqueie a Rainha dos Unicórnios",
												   "Desbloqueie a Malúcia",
												   "Compre a boneca na loja mais próxima"};
	
	void Awake() {
		// A copy from a later load of the scene leaves the kept one to its notification.
		if (Instance != null) {
			// Destroy(this) removes only this component and leaves its GameObject in place.
			Destroy(this);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(this);
	}

	void Start () {
		DateTime date = DateTime.Now;
		
		launchDate = new List<System.DateTime>();

		foreach (System.DateTime t in Prefs.launchDate)
		{
			launchDate.Add (t);
		}

		launchDate.Add ( new DateTime(2014,9,6));

		// The flag means only the first future date gets scheduled, even though the loop keeps
		// running.
		bool set = false;
		for(int i=0; i < launchDate.Count; ++i)
		{
			if (!set)
		    {
		    	if (launchDate[i].Ticks > date.Ticks) 
		    	{
		    		set = true;
		    		// Example: for a date at midnight two days ahead, checked at 18:00 today, 30
		    		// hours plus 12 gives 2520 minutes. The int cast drops any fraction.
		    		var diff = launchDate[i].AddHours(HOUR_TO_PUSH).Subtract(date);
		    		Debug.Log (string.Format ("bk8 - Time[{0}]: {1}", i, launchDate[i].ToShortDateString()));
                    Debug.Log (string.Format ("bk8 - Minutes[{0}]: {1}", i, diff.TotalMinutes));
		    		Instance.SetLocalPush("Barbie", PUSH_TITLE[i], PUSH_LABEL[i], (int)diff.TotalMinutes);
		    	}
		    }
		}
	}

	public void SetLocalPush(string pushName, string pushTitle, string pushLabel, int minutesFromNow)
	{
		// The Java object is created once and kept. SetLocalNotification is called as a static
		// Java method with the name, title, label and minute delay.
		if (this.nativeObj == null) {
			this.nativeObj = new AndroidJavaObject ("br.com.velvenia.localnotification.LocalPusher");						
		}

		this.nativeObj.CallStatic ("SetLocalNotification", pushName, pushTitle, pushLabel, minutesFromNow);
	}
}
