/*
 * Drives a rewarded-video button that switches between a cooldown countdown and an ad-ready state.
 * Start seeds remainingTime from the saved time of the last reward. Update then counts it down
 * each frame, and at zero enables the button only if TapSellInterface reports an ad; otherwise it
 * requests one. A completed ad grants currency and restarts the cooldown through SetPrizeTime.
 * Pausing or quitting schedules a repeating local notification, which Start cancels.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AdPlayButton : MonoBehaviour {
	private Button playVideoButton; //the btn used to show the video
	private Text timerText; //the timer text
	private float remainingTime = 0; //remaning for next prize
	/// <summary>
	/// Cooldown length in seconds. It is used both for the live countdown and for rebuilding the
	/// countdown from the saved timestamp.
	/// </summary>
	private const float cooldownTime = 30f; //each video prize after 30
	
	private string errorCode;
	public GameObject NetErrorMessage;
	public Animator lightAnim;
	public GameObject videoIcon;
	public Sprite giftIcon;
	public Sprite timerIcon;
	// Use this for initialization
	void Start () {

		timerText = GetComponentInChildren<Text>();	//first child has timer!!
		playVideoButton = GetComponent<Button>();

		CheckTimer();

		timerText.text = "ﻪﮑﺳ \n ﻲﻧﺎﺠﻣ";
		LocalNotification.CancelNotification(1);
	}

	// Update is called once per frame
	void Update () {

		if (remainingTime > 0) {

			remainingTime -= Time.deltaTime;

			// The interactable check makes the disable, trigger and sprite swap run once per
			// cooldown rather than on every frame.
			if (playVideoButton.interactable == true) {

				playVideoButton.interactable = false;
				lightAnim.SetTrigger("Disabled");
				videoIcon.GetComponent<Image>().sprite = timerIcon;

			}
			timerText.text = FormatTime((int)remainingTime);

		} else {
			if (TapSellInterface.instance.IsAdAvailable()) {
				if (playVideoButton.interactable != true) {

					videoIcon.GetComponent<Image>().sprite = giftIcon;
					playVideoButton.interactable = true;
					lightAnim.SetTrigger("Normal");
					timerText.text = "ﻲﻧﺎﺠﻣ ﻪﮑﺳ";
				}

			} else {
				TapSellInterface.instance.RequestAd();
				if (playVideoButton.interactable == true) {

					playVideoButton.interactable = false;
					lightAnim.SetTrigger("Disabled");
					videoIcon.GetComponent<Image>().sprite = giftIcon;
					timerText.text = "ﻲﻧﺎﺠﻣ ﻪﮑﺳ";
				} 
			}
		}
		// Any click or tap hides the error popup.
		if(Input.GetMouseButtonDown(0))
		{
			NetErrorMessage.SetActive(false);
		}
	}

	public void onVideoCompelete() {
		Debug.Log("give me reward for watching video");
		IAPBazzar.instance.GiveItem("currency_seke", 90, false);
		SetPrizeTime();//give user some time for retry
	}

	public void onInstallationComplete() {
		Debug.Log("give me reward for installing an application");
		IAPBazzar.instance.GiveItem("currency_seke", 180, false);
	}

	public void onAdAvailable() { }

	public void onAdFail() { }

	public void PlayAd() {
		// ShowAd returns false when nothing can be shown. The callback flag separates a completed
		// view, which is rewarded, from an unfinished one, which shows message 2.
		bool isAvailable = TapSellInterface.instance.ShowAd(Completed => {
			if(Completed) {
				onVideoCompelete();
			}else{
				ShowNetErrorMessage(2);
			}
		});
		if(isAvailable == false){
			ShowNetErrorMessage(1);
		}

	}

	public void SetPrizeTime() {
		SaveSystem.SetString("lastPrizeTime", System.DateTime.Now.ToString());
		remainingTime = cooldownTime;
	}

	/// <summary>
	/// checks timer before showing video 
	/// </summary>
	private void CheckTimer() {
		// try to load saved time and convert it to remaining seconds
		if (SaveSystem.GetString("lastPrizeTime", string.Empty) != string.Empty) {

			DateTime time = DateTime.Parse(SaveSystem.GetString("lastPrizeTime",string.Empty));
			// Example: a reward saved 10 seconds ago gives 30 − 10 = 20 seconds left. A timestamp
			// older than 30 seconds gives a negative value, which Update handles like zero.
			remainingTime = cooldownTime - (float)DateTime.Now.Subtract(time).TotalSeconds;
			print(remainingTime);
		}
	}

	/// <summary>
	/// convert seconds to HH:MM:SS
	/// </summary>
	/// <param name="Seconds"></param>
	private string FormatTime(int Seconds) {
		int h, m;
		string s = string.Empty;

		// Example: 3725 seconds gives h=1, leaving 125, then m=2, leaving 5, so the result is
		// "01:02:05". Under an hour the hour part is dropped, so 75 gives "01:15".
		h = Seconds / 3600;
		Seconds -= (h * 3600);
		m = Seconds / 60;
		Seconds -= (m * 60);

		if (h > 0)
			s = (h > 9 ? "" + h : "0" + h) + ":";

		s += (m > 9 ? "" + m : "0" + m) + ":";
		s += (Seconds > 9 ? "" + Seconds : "0" + Seconds);

		return s;
	}

	public void OnDestroy() {
	}

	#region Notification

	public void OnApplicationQuit() {
		SetNotificationForVideo();
	}

	public void OnApplicationPause(bool pause) {
		if (pause) {
			SetNotificationForVideo();
		}
	}
	/// <summary>
	/// Uses notification id 1, the same id Start passes to CancelNotification.
	/// </summary>
	void SetNotificationForVideo() {
		LocalNotification.SendRepeatingNotification(1, 345600, 345600, "سکه مجانی!", "بیا ویدیو ببین و جایزت رو بگیر!!", new Color32(255, 68, 68, 255), true, true, true, "app_icon");
	}
	/// <summary>
	/// Code 1 is used when ShowAd reports no ad. Any other code is used when the ad was not
	/// completed.
	/// </summary>
	void ShowNetErrorMessage(int i){
		NetErrorMessage.SetActive(true);
		if(i==1){
			NetErrorMessage.GetComponentInChildren<Text>().text = "ﺖﻧﺮﺘﻨﻳا ﻪﺑ لﺎﺼﺗا رد ﻞﮑﺸﻣ";
		}else{
			NetErrorMessage.GetComponentInChildren<Text>().text = "!!!يدﺮﮑﻧ ﺎﺷﺎﻤﺗ ﺎﻬﺘﻧا ﺎﺗ ور ﻎﻴﻠﺒﺗ";
		}
	}
	#endregion
}
