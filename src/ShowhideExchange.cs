/*
 * Keeps the exchange panel hidden at start; clickshow and clickhide toggle it from buttons.
 */
using UnityEngine;

public class ShowhideExchange : MonoBehaviour {

	public GameObject exchange;

	void Start(){
		if(exchange.activeSelf){
			exchange.SetActive(false);
		}
	}

	public void clickshow(){
		if(!exchange.activeSelf){
			exchange.SetActive(true);
		}
	}
	public void clickhide(){
		if(exchange.activeSelf){
			exchange.SetActive(false);
		}
	}
}
