/*
 * Coroutine that shows this object, waits three scaled seconds, then hides it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShowTip : MonoBehaviour {

	public IEnumerator Show(){
		if(!gameObject.activeSelf){
			gameObject.SetActive(true);
		}
		yield return new WaitForSeconds(3f);
		if(gameObject.activeSelf){
			gameObject.SetActive(false);
		}
	}
}
