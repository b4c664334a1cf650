/*
 * Floating damage number. Each time it becomes active it jitters its position by up to 0.5 on x
 * and y, resets its scale to 1.75 and shows Damageincome plus a random -2 to 1. Then every frame
 * it shrinks by 0.03 and rises 3 units per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowDamage : MonoBehaviour {

	public Text textDamage;
	int num = 0;
	public int Damageincome;

	// Use this for initialization
	void Start () {
		 this.transform.position = new Vector3(this.transform.position.x + Random.Range(-0.5f, 0.5f), this.transform.position.y + Random.Range(-0.5f, 0.5f), this.transform.position.z);
		this.transform.localScale = new Vector3(1.75f,1.75f,1f);
		num = 0;
		 textDamage.text = (Damageincome + Random.Range(-2,2)).ToString();
	}

    void OnEnable() {
        this.transform.position = new Vector3(this.transform.position.x + Random.Range(-0.5f, 0.5f), this.transform.position.y + Random.Range(-0.5f, 0.5f), this.transform.position.z);
        this.transform.localScale = new Vector3(1.75f, 1.75f, 1f);
        num = 0;
        textDamage.text = (Damageincome + Random.Range(-2, 2)).ToString();
    }
	
	// Update is called once per frame
	void Update () {
		num++;
		this.transform.localScale = new Vector3(this.transform.localScale.x -0.03f,this.transform.localScale.y- 0.03f,this.transform.localScale.z);
		this.transform.Translate(Vector3.up*Time.deltaTime*3f);
		// It hides itself on the 21st frame, when the scale is 1.75 - 21 × 0.03 = 1.12. After
		// Showtext, the scale of 3 shrinks to 2.37 the same way.
		if(num>20){
			this.gameObject.SetActive(false);		
		}
	}

	public void Showtext(){
		textDamage.text = "Fever Time!!";
		this.transform.localScale = new Vector3(3f,3f,1f);
	}
}
