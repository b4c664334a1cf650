/*
 * Bobs the object around the spot it had when enabled, moving by a fixed amount per frame. A
 * speed's sign flips once the object passes distance from that spot while still moving outward. An
 * axis whose flag is off gets speed 0.
 */
using UnityEngine;

public class moveimagecontrol : MonoBehaviour {

	public bool movex,movey;
	public float movespeedx,movespeedy;
	public float distance;
	public float x,y;
	// Use this for initialization
	void Start () {
		
	}

	void OnEnable(){
		x = transform.position.x;
		y = transform.position.y;
		if(!movex){
			movespeedx = 0;
		}
		if(!movey){
			movespeedy = 0;
		}
	}
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(transform.position.x+movespeedx,transform.position.y+movespeedy,transform.position.z);
		if(transform.position.x>x+distance&movespeedx>0 || transform.position.x<x-distance&movespeedx<0){
			movespeedx = movespeedx*-1;
		}
		if(transform.position.y>y+distance&movespeedy>0 || transform.position.y<y-distance&movespeedy<0){
			movespeedy = movespeedy*-1;
		}
	}
}
