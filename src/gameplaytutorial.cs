/*
 * Pauses play three times during the first tutorial to show hints: when the first monster appears,
 * then at wave 3, then at wave 5. Start disables it once tutorial reaches 10. step makes each
 * pause fire once and in order. Each pause sets Gamestatus to Pause and time scale to 0 and turns
 * on hint objects; nothing here resumes play.
 */
using UnityEngine;

public class gameplaytutorial : MonoBehaviour {
	public MonManeger manager;
	public GameObject tutorialLU;
	public GameObject tutorialL;
	public GameObject tutorialLD;
	int step;

	// Use this for initialization
	void Start () {
		step = 0;
		if(Manager.instance.tutorial >= 10){
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(manager.monster>0 && step==0){
			Manager.instance.Gamestatus = Manager.Player_Status.Pause;
			Time.timeScale = 0;
			step = 1;
			if(!tutorialL.activeSelf){
				tutorialL.SetActive(true);
			}
			if(!tutorialLD.activeSelf){
				tutorialLD.SetActive(true);
			}
		}else if(manager.wave>=3 && step==1){
			Manager.instance.Gamestatus = Manager.Player_Status.Pause;
			Time.timeScale = 0;
			step = 2;
			if(!tutorialLU.activeSelf){
				tutorialLU.SetActive(true);
			}
			if(!tutorialLD.activeSelf){
				tutorialLD.SetActive(true);
			}
		}else if(manager.wave >=5 && step == 2){
			Manager.instance.Gamestatus = Manager.Player_Status.Pause;
			Time.timeScale = 0;
			step = 3;
			if(!tutorialLU.activeSelf){
				tutorialLU.SetActive(true);
			}
			if(!tutorialLD.activeSelf){
				tutorialLD.SetActive(true);
			}
		}
	}
}
