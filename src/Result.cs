/*
 * Runs the end-of-level result panel as a step machine. Update drives it only while
 * Manager.instance.Gamestatus is Result. Start puts the three stars back on their starstart
 * transforms and zeroes the score texts. Step 0 slides the panel down to pos and, once only, pays
 * out rewards, records progress and saves. Steps 1 to 3 count the scores up, steps 4 to 9 fly in
 * up to three stars by remaining HP, and any later step shows end.
 */
using UnityEngine;
using UnityEngine.UI;

public class Result : MonoBehaviour {
	public int Step = 0;
	public bool get = false; 
	public Text[] score;
	public PlayerStatus playscore;
	/// <summary>
	/// Shared counter reused by every step: frames in step 0, then the running displayed value in
	/// steps 1 to 3. Each step sets it back to 0 when it finishes.
	/// </summary>
	float i = 0;
	public float Per = 0;
	public Transform pos;
	public GameObject[] starstart;
	public GameObject[] starobj;
	public GameObject[] starfix;
	public GameObject end;
	public GameObject wave,starblock;
	public Text wavescore;
	public MonManeger monmanager;
	/// <summary>
	/// Ratio of the first three chosen heroes' summed HP to their summed max HP. It decides both
	/// win or loss and the star count.
	/// </summary>
	float Perhp;
	// Use this for initialization
	void Start () {
		get = false;
		Per = 0;
		Step = 0;
		i = 0;
		if(Manager.instance.Endless){
			if(starblock.activeSelf){
				starblock.SetActive(false);
			}
			if(!wave.activeSelf){
				wave.SetActive(true);
			}
		}else{
			if(wave.activeSelf){
				wave.SetActive(false);
			}
		}
		starobj[0].transform.position = starstart[0].transform.position;
		starobj[1].transform.position = starstart[1].transform.position;
		starobj[2].transform.position = starstart[2].transform.position;
		starobj[0].transform.localScale = starstart[0].transform.localScale ;
		starobj[1].transform.localScale = starstart[1].transform.localScale;
		starobj[2].transform.localScale = starstart[2].transform.localScale;
		starobj[0].transform.rotation = starstart[0].transform.rotation;
		starobj[1].transform.rotation = starstart[1].transform.rotation;
		starobj[2].transform.rotation = starstart[2].transform.rotation;
		score[0].text = "0";
		score[1].text = "0";
		score[2].text = "0";
	}
	
	// Update is called once per frame
	void Update () {
		if(Manager.instance.Gamestatus==Manager.Player_Status.Result){
			if(Step == 0 && this.transform.localPosition.y > pos.transform.localPosition.y){
				if(!get){
					get = true;
					Manager.instance.money += playscore.moneyget;
					Manager.instance.diamond += playscore.diamondget;
					// Example: HP 50, 30 and 20 against a max of 100 each gives 100/300, about
					// 0.33. That counts as a win worth one star.
					Perhp = (playscore.choose[0].PlayerHp + playscore.choose[1].PlayerHp + playscore.choose[2].PlayerHp)/(playscore.choose[0].PlayerMaxHp + playscore.choose[1].PlayerMaxHp + playscore.choose[2].PlayerMaxHp);
					if(monmanager.wave> Manager.instance.waverank){
						Manager.instance.waverank = monmanager.wave;
					}
					// Above 0.001 counts as a win. Otherwise the tutorial, unlock and star updates
					// are skipped, but the save below still runs.
					if(Perhp>0.001f){
						if(Manager.instance.tutorial < 10){
							Manager.instance.tutorial = 11;
						}
						// Levels come seven to a map, so this picks Endgame(6) for the seventh
						// level of the current map. Example: Mapnow 1 with Levelchoose 13 gives 13
						// - 7 = 6.
						if(Manager.instance.Levelchoose-Manager.instance.Mapnow*7!=6){
							Manager.instance.Endgame(5);
						}else{
							Manager.instance.Endgame(6);
						}
						if(Manager.instance.Levelchoose == Manager.instance.Levelclear){
							Manager.instance.Levelclear++;
						}
						// Stars are only ever raised: above 0.7 gives 3, above 0.4 gives 2, and
						// otherwise at least 1. A level that already has 3 stars keeps them after
						// a weaker win.
						if(Perhp>0.7f&&Manager.instance.star[Manager.instance.Levelchoose]<3){
							Manager.instance.star[Manager.instance.Levelchoose] = 3;
						}else if(Perhp>0.4f&&Manager.instance.star[Manager.instance.Levelchoose]<2){
							Manager.instance.star[Manager.instance.Levelchoose] = 2;
						}else{
							if(Manager.instance.star[Manager.instance.Levelchoose]<1){
								Manager.instance.star[Manager.instance.Levelchoose] = 1;
							}
						}
					}
					Manager.instance.Save();
				}
				this.transform.Translate(Vector3.down*0.1f);
				i++;
				if(this.transform.localPosition.y <= pos.transform.localPosition.y){
					i = 0;
					Step = 1;
				}
			}else if(Step == 1){
				if(i<playscore.moneyget){
					// Adding a fiftieth of the total each frame finishes in about 50 frames
					// whatever the size. Example: moneyget 200 shows 4, 8, and so on up to 200. A
					// total of 0 goes straight to the final text.
					i+=playscore.moneyget/50f;
					score[0].text = ((int)i).ToString();
				}else{
					score[0].text = playscore.moneyget.ToString();
					Step = 2;
					i = 0;
				}
			}else if(Step == 2){
				if(i<playscore.diamondget){
					i+=playscore.diamondget/50f;
					score[1].text = ((int)i).ToString();
				}else{
					score[1].text = playscore.diamondget.ToString();
					Step = 3;
					i = 0;
				}
			}else if(Step == 3){
				if(i<playscore.moncount){
					i+=playscore.moncount/50f;
					score[2].text = ((int)i).ToString();
				}else{
					score[2].text = playscore.moncount.ToString();
					i = 0;	
					// In endless mode the wave count is written out within this frame. The star
					// steps are then skipped by jumping to step 20.
					if(Manager.instance.Endless){
						while(monmanager.wave>i){
							i+=monmanager.wave/50f;
							wavescore.text = ((int)i).ToString();
						}
						wavescore.text = monmanager.wave.ToString();
						Step = 20;	
					}else{
						Step = 4;	
					}
				}
			}else if(Step == 4){
				// Each star step checks the next threshold (0.001, 0.4, 0.7). Failing one jumps to
				// 20, so the later stars are never shown.
				if(Perhp>0.001f){
					starobj[0].SetActive(true);
					Step = 5;
				}else{
					Step = 20;
				}
			}else if(Step == 5){
				// Each frame covers 20% of the remaining gap to starfix, so the star eases in. The
				// step ends once x is within 0.01 of the target, and then a sound plays.
				starobj[0].transform.position = Vector3.Lerp(starobj[0].transform.position,starfix[0].transform.position,0.2f);
				starobj[0].transform.localScale = Vector3.Lerp(starobj[0].transform.localScale,starfix[0].transform.localScale,0.2f) ;
				starobj[0].transform.rotation = Quaternion.Lerp(starobj[0].transform.rotation,starfix[0].transform.rotation,0.2f);
				if(starobj[0].transform.position.x >= starfix[0].transform.position.x-0.01f){
					Manager.instance.Effectsound(5);
					Step = 6;
				}
			}else if(Step == 6){
				if(Perhp>0.4){
					starobj[1].SetActive(true);
					Step = 7;
				}else{
					Step = 20;
				}
			}else if(Step == 7){
				starobj[1].transform.position = Vector3.Lerp(starobj[1].transform.position,starfix[1].transform.position,0.2f);
				starobj[1].transform.localScale = Vector3.Lerp(starobj[1].transform.localScale,starfix[1].transform.localScale,0.2f) ;
				starobj[1].transform.rotation = Quaternion.Lerp(starobj[1].transform.rotation,starfix[1].transform.rotation,0.2f);
				if(starobj[1].transform.position.y <= starfix[1].transform.position.y+0.01f){
					Manager.instance.Effectsound(5);
					Step = 8;
				}
			}else if(Step == 8){
				if(Perhp>0.7){
					starobj[2].SetActive(true);
					Step = 9;
				}else{
					Step = 20;
				}
			}else if(Step == 9){
				starobj[2].transform.position = Vector3.Lerp(starobj[2].transform.position,starfix[2].transform.position,0.2f);
				starobj[2].transform.localScale = Vector3.Lerp(starobj[2].transform.localScale,starfix[2].transform.localScale,0.2f) ;
				starobj[2].transform.rotation = Quaternion.Lerp(starobj[2].transform.rotation,starfix[2].transform.rotation,0.2f);
				if(starobj[2].transform.position.x <= starfix[2].transform.position.x+0.01f){
					Manager.instance.Effectsound(5);
					Step = 10;
				}
			}else{
				// Catches steps 10 and 20, the two finishing states, and turns on end.
				if(!end.activeSelf){
					end.SetActive(true);
				}
			}
		}
	}

	public void ResetGame(){
		Manager.instance.Gamestatus = Manager.Player_Status.Playing;
		Time.timeScale = 1f;
	}
}
