/*
 * Offers a rewarded ad for gold: Update shows the button while Manager.instance.timeads is 180 or
 * more, addcall mutes the game audio and requests the ad, and adsCallbackGold handles the result.
 * On "success" the player gains 1000 gold, which is saved; on "success" or "fail" all four audio
 * sources go back to the player's mute settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coinadscontrol : MonoBehaviour {

	public GameObject buttonads;
	public Text gold;
	public bool get;
	// Use this for initialization
	void Start () 
	{
		get = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Manager.instance.timeads >= 180) 
		{
			if (!buttonads.activeSelf) 
			{
				buttonads.SetActive (true);
			}
		} 
		else 
		{
			if (buttonads.activeSelf) 
			{
				buttonads.SetActive (false);
			}
		}
	}


	/// <summary>
	/// Resetting timeads to 0 makes Update keep the button hidden until the timer reaches 180
	/// again, and the callback is registered before the ad is shown.
	/// </summary>
	public void addcall()
	{
		Manager.instance.BGMaudio.mute = true;
		Manager.instance.Effectaudio.mute = true;
		Manager.instance.Damageaudio.mute = true;
		Manager.instance.Gunaudio.mute = true;

		buttonads.SetActive (false);
		Manager.instance.timeads = 0;
		Manager.instance.ads.updateCallback(adsCallbackGold);
		Manager.instance.ads.onClickShowRewardAds ();
	}



	/// <summary>
	/// Any result string other than "success" or "fail" leaves all four audio sources muted.
	/// </summary>
	public void adsCallbackGold(string result)
	{


		
		if(result.Equals("success"))
		{
			if (!get) 
			{
				get = true;
				Manager.instance.money = Manager.instance.money + 1000;
				gold.text = Manager.instance.money.ToString ();
				Manager.instance.Save ();
				get = false;
			}
			Manager.instance.BGMaudio.mute = Manager.instance.muteBGM;
			Manager.instance.Effectaudio.mute = Manager.instance.muteEffect;
			Manager.instance.Damageaudio.mute = Manager.instance.muteEffect;
			Manager.instance.Gunaudio.mute = Manager.instance.muteEffect;
			
		}
		else if(result.Equals("fail"))
		{
			Manager.instance.BGMaudio.mute = Manager.instance.muteBGM;
			Manager.instance.Effectaudio.mute = Manager.instance.muteEffect;
			Manager.instance.Damageaudio.mute = Manager.instance.muteEffect;
			Manager.instance.Gunaudio.mute = Manager.instance.muteEffect;
		}
	}

}
