/*
 * Shows an ad and restores audio afterwards: showads chooses an interstitial or a one-time ad, and
 * callback resets each audio source to the player's mute settings on "success" or "fail".
 */
using UnityEngine;
using UnityEngine.UI;

public class Gamesceneadscontrol : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		
	}

	public void showads()
	{
		// For example Levelchoose 13 with Mapnow 1 gives 13 - 7 = 6, so the else branch mutes the
		// audio and calls onClickShowAdsOnce.
		if (Manager.instance.Levelchoose - Manager.instance.Mapnow * 7 != 6)									//일반 스테이지. 광고.
		{
			Manager.instance.ads.updateCallback(callback);
			Manager.instance.ads.onClickShowInterstitial();
		}
		else
		{

			Manager.instance.BGMaudio.mute = true;
			Manager.instance.Effectaudio.mute = true;
			Manager.instance.Damageaudio.mute = true;
			Manager.instance.Gunaudio.mute = true;

            Manager.instance.ads.updateCallback(callback);
            Manager.instance.ads.onClickShowAdsOnce();
		}

	}

	/// <summary>
	/// Any other result string leaves the audio as it was.
	/// </summary>
	private void callback(string result)
	{

	
		if(result.Equals("success"))
		{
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
