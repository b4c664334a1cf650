/*
 * Puts the sprite stored at a given index in imgchange onto the main or the sub character's
 * SpriteRenderer.
 */
using UnityEngine;

public class changechar : MonoBehaviour {
	public  Sprite[] imgchange;
	public GameObject MainChar;
	public GameObject SubChar;
	public int range;
	public void change(int a)
	{
		MainChar.GetComponent<SpriteRenderer> ().sprite = imgchange [a];
	}
	public void changeSub(int b)
	{
		SubChar.GetComponent<SpriteRenderer> ().sprite = imgchange [b];
	}
}
