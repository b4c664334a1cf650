/*
 * Sets up the world map screen. Start shows the tutorial overlay that matches
 * Manager.instance.tutorial, fills in gold and diamonds, and reveals map buttons according to
 * levels cleared. The other methods are button handlers: they set the current map, toggle options,
 * and step through the second tutorial, going from t21 to t22 to reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldmapControl : MonoBehaviour {

	public GameObject tutorial,option,tutorial2,t21,t22,reward;
	public GameObject[] Button;
		public Text gold,diamond,chat;
		// Use this for initialization
	void Start () {
		// Below 10 shows the first tutorial, and 10 to 19 shows the second with its first page
		// t21. At 20 and above neither is shown.
		if(Manager.instance.tutorial < 10){
			if(!tutorial.activeSelf){
				tutorial.SetActive(true);
			}
			if(tutorial2.activeSelf){
				tutorial2.SetActive(false);
			}
			if(t21.activeSelf){
				t21.SetActive(false);
			}
			if(t22.activeSelf){
				t22.SetActive(false);
			}
		}else if(Manager.instance.tutorial < 20){
			if(tutorial.activeSelf){
				tutorial.SetActive(false);
			}
			if(!tutorial2.activeSelf){
				tutorial2.SetActive(true);
			}
			if(!t21.activeSelf){
				t21.SetActive(true);
			}
			if(t22.activeSelf){
				t22.SetActive(false);
			}
		}else{
			
		}
		gold.text = Manager.instance.money.ToString();
		diamond.text = Manager.instance.diamond.ToString();
		// One map button unlocks per seven cleared levels. Levelclear 7 reveals Button[0], 14
		// reveals Button[1], and so on.
		if(Manager.instance.Levelclear>6){
			Button[0].SetActive(true);
		}
		if(Manager.instance.Levelclear>13){
			Button[1].SetActive(true);
		}
		if(Manager.instance.Levelclear>20){
			Button[2].SetActive(true);
		}
		if(Manager.instance.Levelclear>27){
			Button[3].SetActive(true);
		}
	}
		
	public void Update(){
	}
		//change map
		public void Mapselect(int map){
				Manager.instance.Mapnow = map;
		}

		public void ShowOption(){
			if(!option.activeSelf){
				option.SetActive(true);
			}
		}

		public void HideOption(){
			if(option.activeSelf){
				option.SetActive(false);
			}
		}

		public void Hidet21(){
			if(t21.activeSelf){
				t21.SetActive(false);
			}
			if(!t22.activeSelf){
				t22.SetActive(true);
			}
			chat.text = "Tab shop button for upgrade or buy new hero.";
		}

		public void Hidet22(){
			// The 500 gold is paid only while tutorial is below 20. Setting it to 21 and saving
			// stops a second payment.
			if(Manager.instance.tutorial<20){
				Manager.instance.tutorial = 21;
				Manager.instance.money += 500;
			}
			gold.text = Manager.instance.money.ToString();
			if(t22.activeSelf){
				t22.SetActive(false);
			}
			if(tutorial2.activeSelf){
				tutorial2.SetActive(false);
			}
			if(!reward.activeSelf){
				reward.SetActive(true);
			}
			Manager.instance.Save();
		}

		public void Hidereward(){
			if(reward.activeSelf){
				reward.SetActive(false);
			}
		}
}
