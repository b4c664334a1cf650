/*
 * Pulses the text's scale: it shrinks by 0.005 per frame until x reaches 1.55, then grows back to
 * 1.9, with z held at 1.
 */
using UnityEngine;

public class FeverTextScript : MonoBehaviour {
	bool big;
	// Use this for initialization
	void Start () {
		big = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (big)
		{
			transform.localScale = new Vector3(transform.localScale.x-0.005f,transform.localScale.y-0.005f,1);
			if(transform.localScale.x <= 1.55f)
			{
				big = false;
			}
		}
		else 
		{
			transform.localScale = new Vector3(transform.localScale.x+0.005f,transform.localScale.y+0.005f,1);
			if(transform.localScale.x >= 1.9f)
			{
				big = true;
			}
		}
	
	}
}
