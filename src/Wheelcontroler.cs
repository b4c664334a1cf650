using UnityEngine;

public class Wheelcontroler : MonoBehaviour {

	public BgMove Bg;
	string name;
	public Animator myAnim;

	void OnEnable(){
		myAnim = gameObject.GetComponent<Animator>();
		name = "Play";
		myAnim.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		// name tracks the current state, so the Animator is toggled only when crash2 changes.
		if(Bg.crash2==false  && name == "Stop"){
			name = "Play";
			myAnim.enabled = true;
		}else if (Bg.crash2==true && name == "Play"){
			name = "Stop";
			myAnim.enabled = false;
		}
	}
}
