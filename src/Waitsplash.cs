/*
 * Shows two different random sprites from picall, using indices 0 to 8, so at least nine are
 * needed. After five seconds it switches to menu music and loads Lobby.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Waitsplash : MonoBehaviour {
	public Image char1;
	public Image char2;
	public Sprite[] picall;
	private int ran = 0;
	private int ran2 = 0;
		// Use this for initialization
	void Start () {
		ran = Random.Range(0,9);
			this.char1.sprite = this.picall[this.ran];
			while(ran == ran2){
				ran2 = Random.Range(0,9);
			}
		this.char2.sprite =this.picall[ran2];
		StartCoroutine(wait());
	}
	
	IEnumerator wait () {
		yield return new WaitForSeconds(5.0f);
		Manager.instance.BGMMenu();
		Application.LoadLevel("Lobby");
	}
}
