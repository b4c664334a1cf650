/*
 * Drives the hero shop screen. Start refills HP to max for the nine Playermp heroes and shows hero
 * 0's stats and the wallet. Update holds every hero's MP at 10. The public methods redraw the stat
 * texts for a hero index from 0 to 8.
 */
using UnityEngine;
using UnityEngine.UI;

public class regenMP : MonoBehaviour {
	public PlayerStatus Playermp;
	public Text Atk,Bul,Spd,Pirece,HP,Info,Level,Button;
	public Text money,diamond;
	public PlayerStatus player;
	public Sprite Speed,Delay;
	public SpriteRenderer Now;
	// Use this for initialization
	void Start () {
		Playermp.choose[0].PlayerHp = Playermp.choose[0].PlayerMaxHp;
		Playermp.choose[1].PlayerHp = Playermp.choose[1].PlayerMaxHp;
		Playermp.choose[2].PlayerHp = Playermp.choose[2].PlayerMaxHp;
		Playermp.choose[3].PlayerHp = Playermp.choose[3].PlayerMaxHp;
		Playermp.choose[4].PlayerHp = Playermp.choose[4].PlayerMaxHp;
		Playermp.choose[5].PlayerHp = Playermp.choose[5].PlayerMaxHp;
		Playermp.choose[6].PlayerHp = Playermp.choose[6].PlayerMaxHp;
		Playermp.choose[7].PlayerHp = Playermp.choose[7].PlayerMaxHp;
		Playermp.choose[8].PlayerHp = Playermp.choose[8].PlayerMaxHp;
		// A Level of 0 means the hero is not owned. It is shown as level 1 with a Buy button,
		// while owned heroes show their level and UpGrade.
		if(player.choose[0].Level>0){
			Level.text = player.choose[0].Level.ToString();
			Button.text = "UpGrade";
		}else{
			Level.text = "1";
			Button.text = "Buy";
		}
		// The (int) cast drops any fraction, so 12.7 shows as 12.
		Atk.text = ((int)player.choose[0].PlayerAtk).ToString();
		Pirece.text = ((int)player.choose[0].Piercing).ToString();
		HP.text = ((int)player.choose[0].PlayerHp).ToString();
		Bul.text = ((int)player.choose[0].BulletUse).ToString();
		Spd.text = ((int)player.choose[0].cooldown).ToString();
		Now.sprite = Speed;
		Info.text = "Normal gun :  projectile \nmay be a simple";
		money.text = Manager.instance.money.ToString();
		diamond.text = Manager.instance.diamond.ToString();
	}

	void Update () {
		// Rewritten every frame, so MP stays at 10 on this screen whatever else changes it.
		Playermp.choose[0].PlayerMp = 10f;
		Playermp.choose[1].PlayerMp = 10f;
		Playermp.choose[2].PlayerMp = 10f;
		Playermp.choose[3].PlayerMp = 10f;
		Playermp.choose[4].PlayerMp = 10f;
		Playermp.choose[5].PlayerMp = 10f;
		Playermp.choose[6].PlayerMp = 10f;
		Playermp.choose[7].PlayerMp = 10f;
		Playermp.choose[8].PlayerMp = 10f;
	}
	/// <summary>
	/// Besides the numbers, this sets the hero's description and icon. Heroes 1 and 8 get the Delay
	/// icon and the others get Speed.
	/// </summary>
	public void inputinfo(int a){
		if(player.choose[a].Level>0){
			Level.text = player.choose[a].Level.ToString();
			Button.text = "UpGrade";
		}else{
			Level.text = "1";
			Button.text = "Buy";
		}
		Atk.text = ((int)player.choose[a].PlayerAtk).ToString();
		Pirece.text = ((int)player.choose[a].Piercing).ToString();
		HP.text = ((int)player.choose[a].PlayerHp).ToString();
		Bul.text = ((int)player.choose[a].BulletUse).ToString();
		Spd.text = ((int)player.choose[a].cooldown).ToString();
		if(a==0){
			Info.text = "Normal gun :  projectile \nmay be a simple";
			Now.sprite = Speed;
		}else if(a==1){
			Info.text = "Laser gun : shot by laser beam \narmor-piercing";
			Now.sprite = Delay;
		}else if(a==2){
			Info.text = "Bomb :  damage principally through around ground";
			Now.sprite = Speed;
		}else if(a==3){
			Info.text = "Shotgun : spread damage";
			Now.sprite = Speed;
		}else if(a==4){
			Info.text = "Machine gun : continue shoot";
			Now.sprite = Speed;
		}else if(a==5){
			Info.text = "Fire gun : continue shoot \ntarget can burned";
			Now.sprite = Speed;
		}else if(a==6){
			Info.text = "Missile : sending them to a target area using either radar targeting to acquire the target.";
			Now.sprite = Speed;
		}else if(a==7){
			Info.text = "Ice gun : freezing the target";
			Now.sprite = Speed;
		}else if(a==8){
			Info.text = "Cannon : hug beam \nhighest power damage";
			Now.sprite = Delay;
		}
	}
	/// <summary>
	/// Refreshes only the numbers and shows Level as stored, without the level-1/Buy substitution
	/// that inputinfo makes.
	/// </summary>
	public void updatestat(int a){
			Level.text = player.choose[a].Level.ToString();
			Atk.text = ((int)player.choose[a].PlayerAtk).ToString();
			Pirece.text = ((int)player.choose[a].Piercing).ToString();
			HP.text = ((int)player.choose[a].PlayerHp).ToString();
			Bul.text = ((int)player.choose[a].BulletUse).ToString();
			Spd.text = ((int)player.choose[a].cooldown).ToString();
	}
}
