/*
 * Counts down a continue prompt: from 999, minus 2 per frame, shown as counttime/100. The display
 * starts at 9 and ends the run after about 500 frames.
 */
using UnityEngine;
using UnityEngine.UI;
public class continuedie : MonoBehaviour {

	public int counttime,timedis;
	public bool checkclick;
	public Text number;
	public GameObject thisobj;
	public HPManager hpcheck;
	void OnEnable(){
		timedis = 2;
		counttime = 999;
		checkclick = false;
	}

	void Update(){
		counttime = counttime - timedis;
		if(counttime <= 0 && thisobj.activeSelf){
			hpcheck.dead--;
			thisobj.SetActive(false);
			Manager.instance.Gamestatus = Manager.Player_Status.Result;
		}
		number.text=(counttime/100).ToString();
	}

	/// <summary>
	/// Forces the end on the next frame while thisobj is active, where Update lowers dead from 1 to
	/// 0.
	/// </summary>
	public void endgamenow(){
		hpcheck.dead = 1;
		counttime = 0;
	}
}
