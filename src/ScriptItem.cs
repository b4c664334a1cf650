/*
 * On its first Shotcheck call it flags itself shot and stores (time since startTime × 0.05)
 * divided by its distance to Store. It then restarts startTime, and later calls do nothing.
 * Disabling cancels pending Invokes.
 */
using UnityEngine;

public class ScriptItem : MonoBehaviour {

	public Transform Store;
	public bool shot = false;
	public float distance; 
	public Transform start;
	public Vector3 pos;
	public BgMove Bg;
	public float startTime;
	public PlayerStatus Status;
	public bool ground = false;
	
	public void Shotcheck(){
		if(!shot){
			shot = true;
			distance = Vector3.Distance(this.transform.position,Store.position);
			distance = (Time.time-startTime)*0.05f/distance;
			start = this.gameObject.transform;
			startTime = Time.time;
		}
	}

	void OnDisable(){
		CancelInvoke();
	}

	 public void hideItem(){
		this.gameObject.SetActive(false);
	}
}
