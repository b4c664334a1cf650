/*
 * Builds the list of playable heroes in choose and loads the active hero's weapon into
 * BulletManager. Start copies entries from Manager.instance.hero: all nine in scene 2, otherwise
 * the team picked in Charidset. It also sets the button icons and changechar's sprites, then loads
 * the first filled slot's gun. Each SetcharN copies hero N's gun stats into bulletset and records
 * the index in now, which setstatupgrade reads later. The file also holds pause and resume, the
 * tutorial step handlers, and a full HP/MP reset that all share Manager.instance.Gamestatus and
 * Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayerStatus : MonoBehaviour
{
	public GameObject tutorialLU;
	public GameObject tutorialL;
	public GameObject tutorialLD;
	public GameObject bg2;
	public GameObject bt2;
	public GameObject bg3;
	public GameObject bt3;
	public GameObject arrow;
	public Text chat;

	public SpriteRenderer gunpicture;
	public GameplayStart startgame;
	public GameObject pausemanu;
	public GameObject graybg;
	public BulletManager bulletset;
	public GameObject[] Btn = new GameObject[3];
	public GameObject[] Btnmain = new GameObject[3];
	public GameObject ManagerInput;
	public Manager manager;
	public GameObject GameplayInput;
	public GameObject HeroPic;
	/// <summary>
	/// The counters are reset to 0 in Start. pausecount sets how often Pause shows an interstitial
	/// ad.
	/// </summary>
	public int moneyget;
	public int pausecount ;
	public int diamondget;
	public int moncount;
	public int amountcharbutton;
	/// <summary>
	/// Hero data by slot, shared with HPManager through its StatData field, which reads and writes
	/// HP and MP here.
	/// </summary>
	public List<HeroStatus> choose;
	public GameObject Tip;
	/// <summary>
	/// Index into choose of the hero whose stats are in bulletset. Set by each SetcharN and read by
	/// setstatupgrade.
	/// </summary>
	public int now;
	public TextAsset[] hero;
	// Use this for initialization
	void Start()
	{
		pausecount = 0; now = 0; moncount = 0; diamondget = 0; moneyget = 0;
		// Outside scene 2, the tutorial hints start hidden while the tutorial runs (counter below
		// 10); gameplaytutorial shows each at its pause.
		if((Application.loadedLevel != 2) && Manager.instance.tutorial < 10){
			if (tutorialLU.activeSelf) {
				tutorialLU.SetActive (false);
			}
			if (tutorialL.activeSelf) {
				tutorialL.SetActive (false);
			}
			if (tutorialLD.activeSelf) {
				tutorialLD.SetActive (false);
			}
		}
		// Scene 2 loads all nine heroes by index, so choose, Btn and changechar.imgchange each
		// need at least nine entries.
		if(Application.loadedLevel == 2){
			for(int i = 0 ; i < 9 ; i++){
				choose[i] = Manager.instance.hero[i];
				choose[i].HeroPic = Manager.instance.hero[i].HeroPic;
				choose[i].Gunpic = Manager.instance.hero[i].Gunpic;
				choose[i].HeroIco = Manager.instance.hero[i].HeroIco;
				Btn[i].GetComponent<SpriteRenderer>().sprite = Manager.instance.hero[i].HeroIco;
				GameplayInput.GetComponent<changechar>().imgchange[i] = Manager.instance.hero[i].HeroPic;
			}
			// The step jumps j to amountcharbutton, so the body runs at most once, with j = 0, and
			// loads hero 0's weapon.
			for(int j = 0 ; j < amountcharbutton ; j = amountcharbutton){
				HeroPic.GetComponent<SpriteRenderer>().sprite = Manager.instance.hero[j].HeroPic;
				bulletset.bullettype = choose[j].Guntype;
				bulletset.use = choose[j].bulpic;
				bulletset.cooldownB = choose[j].cooldown;
				bulletset.getdam = choose[j].PlayerAtk;
				bulletset.Pirece = choose[j].Piercing;
			}
		}else{
			// Slot i takes hero Charidset[i]. Only the first three slots have main buttons, which
			// show for filled slots and hide for entries equal to 10.
			for(int i = 0 ; i < amountcharbutton ; i++){
				if(Manager.instance.Charidset[i]!=10){
					choose[i] = Manager.instance.hero[Manager.instance.Charidset [i]];
					choose[i].HeroPic = Manager.instance.hero[Manager.instance.Charidset [i]].HeroPic;
					choose[i].Gunpic = Manager.instance.hero[Manager.instance.Charidset [i]].Gunpic;
					choose[i].HeroIco = Manager.instance.hero[Manager.instance.Charidset [i]].HeroIco;
					Btn[i].GetComponent<SpriteRenderer>().sprite = Manager.instance.hero[Manager.instance.Charidset [i]].HeroIco;
					GameplayInput.GetComponent<changechar>().imgchange[i] = Manager.instance.hero[Manager.instance.Charidset [i]].HeroPic;
					if(i<3 && Btnmain[i].activeSelf !=true){
						Btnmain[i].SetActive(true);
					}	
				}else if(i < 3 && Btnmain[i].activeSelf == true){
					Btnmain[i].SetActive(false);
				}
			}
			// Loads the weapon of the first filled slot, then sets j to the limit to end the loop.
			// For example, Charidset {10, 4, 7} loads hero 4 from slot 1.
			for(int j = 0 ; j < amountcharbutton ; j++){
				if(Manager.instance.Charidset[j]!=10){
					HeroPic.GetComponent<SpriteRenderer>().sprite = Manager.instance.hero[Manager.instance.Charidset [j]].HeroPic;
					gunpicture.sprite = choose[j].Gunpic;
					bulletset.bullettype = choose[j].Guntype;
					bulletset.use = choose[j].bulpic;
					bulletset.cooldownB = choose[j].cooldown;
					bulletset.getdam = choose[j].PlayerAtk;
					bulletset.Pirece = choose[j].Piercing;
					j = amountcharbutton;
				}
			}
		}
	}


	/// <summary>
	/// Moves hero 0's gun sprite, bullet type, bullet sprite, cooldown, damage and piercing into
	/// bulletset. A Laser or Cannon gun also shows the Tip for three seconds. Setchar2 to Setchar9
	/// do the same for indices 1 to 8.
	/// </summary>
	public void Setchar1()
	{
		gunpicture.sprite = choose[0].Gunpic;
		bulletset.bullettype = choose[0].Guntype;
		bulletset.use = choose[0].bulpic;
		bulletset.cooldownB = choose[0].cooldown;
		bulletset.getdam = choose[0].PlayerAtk;
		bulletset.Pirece = choose[0].Piercing;
		if(choose[0].Guntype == Manager.Bullet_Type.Laser || choose[0].Guntype == Manager.Bullet_Type.Cannon){
			StartCoroutine(Show());
		}
		now = 0;
	}

	public void Setchar2()
	{
		gunpicture.sprite = choose[1].Gunpic;
		bulletset.use = choose[1].bulpic;
		bulletset.bullettype = choose[1].Guntype;
		bulletset.cooldownB = choose[1].cooldown;
		bulletset.getdam = choose[1].PlayerAtk;
		bulletset.Pirece = choose[1].Piercing;
		if(choose[1].Guntype == Manager.Bullet_Type.Laser || choose[1].Guntype == Manager.Bullet_Type.Cannon){
			StartCoroutine(Show());
		}
		now = 1;
	}

	public void Setchar3()
	{
		gunpicture.sprite = choose[2].Gunpic;
		bulletset.use = choose[2].bulpic;
		bulletset.bullettype = choose[2].Guntype;
		bulletset.cooldownB = choose[2].cooldown;
		bulletset.getdam = choose[2].PlayerAtk;
		bulletset.Pirece = choose[2].Piercing;
		if(choose[2].Guntype == Manager.Bullet_Type.Laser || choose[2].Guntype == Manager.Bullet_Type.Cannon){
			StartCoroutine(Show());
		}
		now = 2;
	}

	public void Setchar4()
	{
		gunpicture.sprite = choose[3].Gunpic;
		bulletset.use = choose [3].bulpic;
		bulletset.bullettype = choose[3].Guntype;
		bulletset.cooldownB = choose[3].cooldown;
		bulletset.getdam = choose[3].PlayerAtk;
		bulletset.Pirece = choose[3].Piercing;
		if(choose[3].Guntype == Manager.Bullet_Type.Laser || choose[3].Guntype == Manager.Bullet_Type.Cannon){
			StartCoroutine(Show());
		}
		now = 3;
	}

	public void Setchar5()
	{
		gunpicture.sprite = choose[4].Gunpic;
		bulletset.use = choose [4].bulpic;
		bulletset.bullettype = choose[4].Guntype;
		bulletset.cooldownB = choose[4].cooldown;
		bulletset.getdam = choose[4].PlayerAtk;
		bulletset.Pirece = choose[4].Piercing;
		if(choose[4].Guntype == Manager.Bullet_Type.Laser || choose[4].Guntype == Manager.Bullet_Type.Cannon){
			StartCoroutine(Show());
		}
		now = 4;
	}

	public void Setchar6()
	{
		gunpicture.sprite = choose[5].Gunpic;
		bulletset.use = choose [5].bulpic;
		bulletset.bullettype = choose[5].Guntype;
		bulletset.cooldownB = choose[5].cooldown;
		bulletset.getdam = choose[5].PlayerAtk;
		bulletset.Pirece = choose[5].Piercing;
		if(choose[5].Guntype == Manager.Bullet_Type.Laser || choose[5].Guntype == Manager.Bullet_Type.Cannon){
			StartCoroutine(Show());
		}
		now = 5;
	}

	public void Setchar7()
	{
		gunpicture.sprite = choose[6].Gunpic;
		bulletset.use = choose [6].bulpic;
		bulletset.bullettype = choose[6].Guntype;
		bulletset.cooldownB = choose[6].cooldown;
		bulletset.getdam = choose[6].PlayerAtk;
		bulletset.Pirece = choose[6].Piercing;
		if(choose[6].Guntype == Manager.Bullet_Type.Laser || choose[6].Guntype == Manager.Bullet_Type.Cannon){
			StartCoroutine(Show());
		}
		now = 6;
	}

	public void Setchar8()
	{
		gunpicture.sprite = choose[7].Gunpic;
		bulletset.use = choose [7].bulpic;
		bulletset.bullettype = choose[7].Guntype;
		bulletset.cooldownB = choose[7].cooldown;
		bulletset.getdam = choose[7].PlayerAtk;
		bulletset.Pirece = choose[7].Piercing;
		if(choose[7].Guntype == Manager.Bullet_Type.Laser || choose[7].Guntype == Manager.Bullet_Type.Cannon){
			StartCoroutine(Show());
		}
		now = 7;
	}

	public void Setchar9()
	{
		gunpicture.sprite = choose[8].Gunpic;
		bulletset.use = choose [8].bulpic;
		bulletset.bullettype = choose[8].Guntype;
		bulletset.cooldownB = choose[8].cooldown;
		bulletset.getdam = choose[8].PlayerAtk;
		bulletset.Pirece = choose[8].Piercing;
		if(choose[8].Guntype == Manager.Bullet_Type.Laser || choose[8].Guntype == Manager.Bullet_Type.Cannon){
			StartCoroutine(Show());
		}
		now = 8;
	}

	/// <summary>
	/// Pauses only from Playing, but the ad counter moves on every call. The first call raises
	/// pausecount to 1, and the second shows an interstitial and resets it to 0.
	/// </summary>
	public void Pause()
	{
		if(Manager.instance.Gamestatus == Manager.Player_Status.Playing)
		{
			Manager.instance.Gamestatus = Manager.Player_Status.Pause;
			Time.timeScale = 0f;
			if(!pausemanu.activeSelf)
			{
				pausemanu.SetActive(true);
			}
			if(!graybg.activeSelf)
			{
				graybg.SetActive(true);
			}
		}

		if(pausecount >= 1)
		{
			Manager.instance.ads.onClickShowInterstitial ();
			pausecount = 0;
		}
		else
		{
			pausecount ++;
		}
		
	}

	/// <summary>
	/// Resumes only from Pause, undoing what Pause set up.
	/// </summary>
	public void Playgame()
	{
		if(Manager.instance.Gamestatus == Manager.Player_Status.Pause)
		{
			Manager.instance.Gamestatus = Manager.Player_Status.Playing;
			Time.timeScale = 1f;
			if(pausemanu.activeSelf)
			{
				pausemanu.SetActive(false);
			}
			if(graybg.activeSelf)
			{
				graybg.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Each tutorial step resumes time, hides the hints for that step and moves the chat text to
	/// the next instruction.
	/// </summary>
	public void Tutorialhide1(){
		Manager.instance.Gamestatus = Manager.Player_Status.Playing;
		Time.timeScale = 1f;
		if(tutorialLD.activeSelf){
			tutorialLD.SetActive(false);
		}
		if(tutorialL.activeSelf){
			tutorialL.SetActive(false);
		}
		chat.text = "Tab here to switch hero.";
	}

	/// <summary>
	/// Swaps the bg2/bt2 pair for bg3/bt3 and moves the arrow to the next button.
	/// </summary>
	public void Tutorialhide2(){
		Manager.instance.Gamestatus = Manager.Player_Status.Playing;
		Time.timeScale = 1f;
		if(bg2.activeSelf){
			bg2.SetActive(false);
		}
		if(bt2.activeSelf){
			bt2.SetActive(false);
		}
		if(!bg3.activeSelf){
			bg3.SetActive(true);
		}
		if(!bt3.activeSelf){
			bt3.SetActive(true);
		}
		if(tutorialLD.activeSelf){
			tutorialLD.SetActive(false);
		}
		if(tutorialLU.activeSelf){
			tutorialLU.SetActive(false);
		}
		arrow.transform.localPosition = new Vector3(-134.5f,88.9f,0f);
		chat.text = "Switch hero for recharge the gun's power.";
	}

	public void Tutorialhide3(){
		Manager.instance.Gamestatus = Manager.Player_Status.Playing;
		Time.timeScale = 1f;
		if(tutorialLD.activeSelf){
			tutorialLD.SetActive(false);
		}
		if(tutorialLU.activeSelf){
			tutorialLU.SetActive(false);
		}
	}

	/// <summary>
	/// Filled slots get full HP and MP 10, the top of the 0 to 10 range that HPManager draws.
	/// </summary>
	public void ResetHPMP()
	{
		for(int i = 0 ; i < amountcharbutton;i++){
			if(Manager.instance.Charidset[i]!=10)
			{
				choose[i].PlayerHp = choose[i].PlayerMaxHp;
				choose[i].PlayerMp = 10f;
			}
		}
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so while Time.timeScale is 0 the Tip stays visible until
	/// play resumes.
	/// </summary>
	public IEnumerator Show (){
		if(Tip.activeSelf == false){
			Tip.SetActive(true);
		}
		yield return new WaitForSeconds(3f);
		if(Tip.activeSelf == true){
			Tip.SetActive(false);
		}
	}

	/// <summary>
	/// Reapplies cooldown, damage and piercing from the current hero after its stats change. Gun
	/// type and sprites are left as they are.
	/// </summary>
	public void setstatupgrade(){
		bulletset.cooldownB = choose[now].cooldown;
		bulletset.getdam = choose[now].PlayerAtk;
		bulletset.Pirece = choose[now].Piercing;
	}
}
