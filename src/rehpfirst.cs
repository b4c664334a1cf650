using UnityEngine;

public class rehpfirst : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Restores full HP for all nine heroes once at scene start.
		for(int a  = 0 ; a < 9 ; a++){
			Manager.instance.hero[a].PlayerHp = Manager.instance.hero[a].PlayerMaxHp;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
