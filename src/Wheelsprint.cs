/*
 * Spins the object 100 degrees per second around negative z while Bg.crash2 is false.
 */
using UnityEngine;

public class Wheelsprint : MonoBehaviour {
	public BgMove Bg;
	void Update () {
		if(Bg.crash2==false){
			transform.Rotate(new Vector3(0,0,-100*Time.deltaTime));
		}
	}
}
