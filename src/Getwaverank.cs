/*
 * Shows the stored wave record and hides the endless and record objects while tutorial is below
 * 10.
 */
using UnityEngine;
using UnityEngine.UI;

public class Getwaverank : MonoBehaviour {

    public Text waverecord;
    public GameObject endless, record;

	// Use this for initialization
	void Start () {
        // At 9, for example, both get switched off; at 10 or more they stay as the scene set them.
        if (Manager.instance.tutorial < 10){
            if (endless.activeSelf){
                endless.SetActive(false);
            }
            if (record.activeSelf){
                record.SetActive(false);
            }
        }
        waverecord.text = Manager.instance.waverank.ToString();
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
