using UnityEngine;

public class Wheelcontroler : MonoBehaviour {

	public BgMove Bg;
	string state;
	public Animator myAnim;

	void OnEnable(){
		myAnim = gameObject.GetComponent<Animator>();
		state = "Play";
		myAnim.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		// state remembers whether the wheels run, so the Animator is toggled only when crash2
		// changes.
		if(Bg.crash2==false  && state == "Stop"){
			state = "Play";
			myAnim.enabled = true;
		}else if (Bg.crash2==true && state == "Play"){
			state = "Stop";
			myAnim.enabled = false;
		}
	}
}
