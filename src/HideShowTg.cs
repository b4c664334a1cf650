using UnityEngine;

public class HideShowTg : MonoBehaviour {

    public GameObject Tag;

	// Update is called once per frame
	void Update () {

        // The tag shows only while the mouse button is held.
        if (Input.GetMouseButtonDown(0))
            Tag.SetActive(true);
        else if (Input.GetMouseButtonUp(0))
            Tag.SetActive(false);
	
	}
}
