/*
 * Tracks the HP and MP of a three-hero team, draws them as bars, and switches to another hero when
 * the active one falls. Update reads and writes the shared StatData.choose list each frame. It
 * scales the HP and MP bars for the slot in num and slowly refills the MP of the two benched
 * heroes. When the active hero's HP reaches 0 it calls Rayreset, moves num to a living slot and
 * tells Gameplay and Player to load that hero. When all three have fallen it pauses and either
 * offers a revive or goes to the result state. DamageIncome, Heal and reviveoption change HP
 * between frames.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class HPManager : MonoBehaviour {

	/// <summary>
	/// Revives left in this run: Start sets it to 1, a team wipe offers the revive panel only while
	/// it is above 0 (and not in Endless mode), and a completed reviveoption lowers it by one.
	/// </summary>
	public int dead;
	public GameObject HP;
	public GameObject MP;
	public GameObject MP1;
	public GameObject MP2;
	public GameObject MP3;
	public GameObject MHP;
	public GameObject MMP;
	public GameObject SMMP;
	public GameObject x1;
	public GameObject x2;
	public GameObject x3;
	public GameObject MP1B;
	public GameObject MP2B;
	public GameObject MP3B;
	public GameObject revive;
	/// <summary>
	/// Rayreset hides entries 0 to 3, so this array needs at least four elements.
	/// </summary>
	public GameObject[] Rayset;
	public PlayerStatus StatData;
	public PlayerStatus Player;
	public changechar Gameplay;
	public BulletManager bulletmanager;
	/// <summary>
	/// Active slot, 0 to 2. It chooses the Update branch and is the index into choose for
	/// DamageIncome and Heal.
	/// </summary>
	public int num;
	public float CalHP;
	public float CalMP;
	public continuedie con;

	// Use this for initialization
	void Start () {
		dead = 1;
		num = 0;
		// The bars start at the full size of the MHP and MMP reference objects; Update then scales
		// their x by the active hero's HP and MP fractions.
		HP.transform.localScale = MHP.transform.localScale;
		MP.transform.localScale = MMP.transform.localScale;

		// A Charidset entry of 10 hides that slot's small MP bar and its backing; any other value
		// shows them. Slots 1 and 2 below follow the same rule.
		if(Manager.instance.Charidset[0]!=10)
		{
			if(!MP1.activeSelf)
			{
				MP1.SetActive(true);
			}
			if(!MP1B.activeSelf)
			{
				MP1B.SetActive(true);
			}
		}
		else
		{
			if(MP1.activeSelf)
			{
				MP1.SetActive(false);
			}
			if(MP1B.activeSelf)
			{
				MP1B.SetActive(false);
			}
		}
		if(Manager.instance.Charidset[1]!=10)
		{
			if(!MP2.activeSelf)
			{
				MP2.SetActive(true);
			}
			if(!MP2B.activeSelf)
			{
				MP2B.SetActive(true);
			}
		}
		else
		{
			if(MP2.activeSelf)
			{
				MP2.SetActive(false);
			}
			if(MP2B.activeSelf)
			{
				MP2B.SetActive(false);
			}
		}
		if(Manager.instance.Charidset[2]!=10)
		{
			if(!MP3.activeSelf)
			{
				MP3.SetActive(true);
			}
			if(!MP3B.activeSelf)
			{
				MP3B.SetActive(true);
			}
		}
		else
		{
			if(MP3.activeSelf)
			{
				MP3.SetActive(false);
			}
			if(MP3B.activeSelf)
			{
				MP3B.SetActive(false);
			}
		}

		// Clear the fallen-hero markers; each one is shown again only when its slot's hero drops
		// to 0 HP.
		if(x1.activeSelf)
		{
			x1.SetActive(false);
		}
		if(x2.activeSelf)
		{
			x2.SetActive(false);
		}
		if(x3.activeSelf)
		{
			x3.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The three branches are the same apart from slot numbers: draw the active slot's bars,
		// refill the two benched slots' MP, then handle a fall.
		if (num == 0)
		{
			if(Manager.instance.Charidset[0]!=10)
			{
				// HP bar width is the HP fraction times the full reference width, e.g. 30 / 120 HP
				// with MHP x = 2 gives 0.5. Damage can push HP below 0, so the result is clamped
				// to 0.
				CalHP = StatData.choose[0].PlayerHp / StatData.choose[0].PlayerMaxHp * MHP.transform.localScale.x;
				if(CalHP <= 0f)
				{
					CalHP = 0f;
				}
				HP.transform.localScale = new Vector3(CalHP, HP.transform.localScale.y, HP.transform.localScale.z);
				// MP runs from 0 to 10, so dividing by 10 gives the fill fraction for both the
				// large MP bar and this slot's small bar.
				CalMP = StatData.choose[0].PlayerMp/10f * MMP.transform.localScale.x;
				MP.transform.localScale = new Vector3(CalMP,MP.transform.localScale.y,MP.transform.localScale.z);
				CalMP = StatData.choose[0].PlayerMp/10f * SMMP.transform.localScale.x;
				MP1.transform.localScale = new Vector3(CalMP,MP1.transform.localScale.y,MP1.transform.localScale.z);
			}
			else
			{
				// An empty slot is forced to 0 HP, so the fall check below moves play to a filled
				// slot on the same frame.
				StatData.choose[0].PlayerHp=0;
			}
			// Only benched heroes regain MP: 0.02 per frame while at or below 9.98, so it stops at
			// about 10. An empty bar refills in about 500 frames.
			if (StatData.choose[1].PlayerMp<=9.98f)
			{
				StatData.choose[1].PlayerMp +=0.02f;
				CalMP= StatData.choose[1].PlayerMp /10f* SMMP.transform.localScale.x; 
				MP2.transform.localScale = new Vector3(CalMP,MP2.transform.localScale.y,MP2.transform.localScale.z);
			}
			if (StatData.choose[2].PlayerMp<=9.98f)
			{
				StatData.choose[2].PlayerMp +=0.02f;
				CalMP= StatData.choose[2].PlayerMp /10f* SMMP.transform.localScale.x; 
				MP3.transform.localScale = new Vector3(CalMP,MP3.transform.localScale.y,MP3.transform.localScale.z);
			}
				// Rayreset runs on every frame the active hero has 0 HP or less, so its beams and
				// busy flag are cleared before a switch.
				if (StatData.choose[0].PlayerHp <= 0f)
				{
					Rayreset();
				}
				// From slot 0 the next hero is slot 1 if it lives, otherwise slot 2. Each switch
				// sets num, the main sprite and the weapon together.
				if (StatData.choose [0].PlayerHp <= 0f && StatData.choose [1].PlayerHp > 0f) {
					num = 1;
					Gameplay.change (1);
					Player.Setchar2 ();
					if(Manager.instance.Charidset[0]!=10)
					{
						x1.SetActive (true);
					}
				} else if (StatData.choose [0].PlayerHp <= 0f && StatData.choose [2].PlayerHp > 0f) {
					num = 2;
					Gameplay.change (2);
					Player.Setchar3 ();
					if(Manager.instance.Charidset[0]!=10)
					{
						x1.SetActive (true);
					}
				} else if (StatData.choose [2].PlayerHp <= 0f && StatData.choose [1].PlayerHp <= 0f && StatData.choose [0].PlayerHp <= 0f) {
				if(Manager.instance.Charidset[0]!=10)
				{
					x1.SetActive (true);
				}
					// Unity still calls Update when Time.timeScale is 0, so while the team is down
					// this branch runs again each frame. The activeSelf check keeps revive from
					// being toggled repeatedly.
					if (dead > 0 && !Manager.instance.Endless) {

						Manager.instance.Gamestatus = Manager.Player_Status.Pause;
						if(!revive.activeSelf)
						{
							revive.SetActive(true);
						}
						Time.timeScale = 0f;
					} else {
						Manager.instance.Gamestatus = Manager.Player_Status.Result;
						Time.timeScale = 0f;
					}
				}
			
		} else if (num == 1) {
			// The same steps for slot 1. Here an empty slot also hides its MP bar and backing.
			if(Manager.instance.Charidset[1]!=10)
			{
				CalHP = StatData.choose[1].PlayerHp / StatData.choose[1].PlayerMaxHp * MHP.transform.localScale.x;
				if(CalHP <= 0f)
				{
					CalHP = 0f;
				}
				HP.transform.localScale = new Vector3 (CalHP, HP.transform.localScale.y, HP.transform.localScale.z);
				CalMP = StatData.choose[1].PlayerMp/10f * MMP.transform.localScale.x;	
				MP.transform.localScale = new Vector3(CalMP,MP.transform.localScale.y,MP.transform.localScale.z);
				CalMP = StatData.choose[1].PlayerMp/10f * SMMP.transform.localScale.x;	
				MP2.transform.localScale = new Vector3(CalMP,MP2.transform.localScale.y,MP2.transform.localScale.z);
			}
			else
			{
				StatData.choose[1].PlayerHp=0;
				if(MP2.activeSelf)
				{
					MP2.SetActive(false);
				}
				if(MP2B.activeSelf)
				{
					MP2B.SetActive(false);
				}
			}
			if (StatData.choose[0].PlayerMp<=9.98f)
			{
				StatData.choose[0].PlayerMp +=0.02f;
				CalMP= StatData.choose[0].PlayerMp /10f* SMMP.transform.localScale.x; 
				MP1.transform.localScale = new Vector3(CalMP,MP1.transform.localScale.y,MP1.transform.localScale.z);
			}
			if (StatData.choose[2].PlayerMp<=9.98f)
			{
				StatData.choose[2].PlayerMp +=0.02f;
				CalMP= StatData.choose[2].PlayerMp /10f* SMMP.transform.localScale.x; 
				MP3.transform.localScale = new Vector3(CalMP,MP3.transform.localScale.y,MP3.transform.localScale.z);
			}
				if (StatData.choose[1].PlayerHp <= 0f)
				{
					Rayreset();
				}
				// From slot 1 the fallback order is slot 0, then slot 2.
				if (StatData.choose [1].PlayerHp <= 0f && StatData.choose [0].PlayerHp > 0f) {
					num = 0;
					Gameplay.change (0);
					Player.Setchar1 ();
					if (!x2.activeSelf) {
						x2.SetActive (true);
					}
				} else if (StatData.choose [1].PlayerHp <= 0f && StatData.choose [2].PlayerHp > 0f) {
					num = 2;
					Gameplay.change (2);
					Player.Setchar3 ();
					if (!x2.activeSelf) {
						x2.SetActive (true);
					}
				} else if (StatData.choose [2].PlayerHp <= 0f && StatData.choose [1].PlayerHp <= 0f && StatData.choose [0].PlayerHp <= 0f) {
					if (!x2.activeSelf) {
						x2.SetActive (true);
					}
					if (dead > 0 && !Manager.instance.Endless) {
						Manager.instance.Gamestatus = Manager.Player_Status.Pause;
						if(!revive.activeSelf)
						{
							revive.SetActive(true);
						}
						Time.timeScale = 0f;
					} else {
						Manager.instance.Gamestatus = Manager.Player_Status.Result;
						Time.timeScale = 0f;
					}
				}
		} else {
			if(Manager.instance.Charidset[2]!=10)
			{
				CalHP = StatData.choose[2].PlayerHp / StatData.choose[2].PlayerMaxHp * MHP.transform.localScale.x;
				if(CalHP <= 0f)
				{
					CalHP = 0f;
				}
				HP.transform.localScale = new Vector3(CalHP, HP.transform.localScale.y, HP.transform.localScale.z);
				CalMP = StatData.choose[2].PlayerMp/10f * MMP.transform.localScale.x;	
				MP.transform.localScale = new Vector3(CalMP,MP.transform.localScale.y,MP.transform.localScale.z);
				CalMP = StatData.choose[2].PlayerMp/10f * SMMP.transform.localScale.x;							
				MP3.transform.localScale = new Vector3(CalMP,MP3.transform.localScale.y,MP3.transform.localScale.z);
			}
			else
			{
				StatData.choose[2].PlayerHp=0;
				if(MP3.activeSelf)
				{
					MP3.SetActive(false);
				}
				if(MP3B.activeSelf)
				{
					MP3B.SetActive(false);
				}
			}
			if (StatData.choose[0].PlayerMp<=9.98f)
			{
				StatData.choose[0].PlayerMp +=0.02f;
				CalMP= StatData.choose[0].PlayerMp /10f* SMMP.transform.localScale.x; 
				MP1.transform.localScale = new Vector3(CalMP,MP1.transform.localScale.y,MP1.transform.localScale.z);
			}
			if (StatData.choose[1].PlayerMp<=9.98f)
			{
				StatData.choose[1].PlayerMp +=0.02f;
				CalMP= StatData.choose[1].PlayerMp /10f* SMMP.transform.localScale.x; 
				MP2.transform.localScale = new Vector3(CalMP,MP2.transform.localScale.y,MP2.transform.localScale.z);
			}
				if (StatData.choose[2].PlayerHp <= 0f)
				{
					Rayreset();
				}
				// From slot 2 the fallback order is slot 0, then slot 1.
				if (StatData.choose [2].PlayerHp <= 0f && StatData.choose [0].PlayerHp > 0f) {
					num = 0;
					Gameplay.change (0);
					Player.Setchar1 ();
					if (!x3.activeSelf) {
						x3.SetActive (true);
					}
				} else if (StatData.choose [2].PlayerHp <= 0f && StatData.choose [1].PlayerHp > 0f) {
					num = 1;
					Gameplay.change (1);
					Player.Setchar2 ();
					if (!x3.activeSelf) {
						x3.SetActive (true);
					}
				} else if (StatData.choose [2].PlayerHp <= 0f && StatData.choose [1].PlayerHp <= 0f && StatData.choose [0].PlayerHp <= 0f) {
					if (!x3.activeSelf) {
						x3.SetActive (true);
					}
					if (dead > 0 && !Manager.instance.Endless) {
						Manager.instance.Gamestatus = Manager.Player_Status.Pause;
						if(!revive.activeSelf)
						{
							revive.SetActive(true);
						}
						Time.timeScale = 0f;
					} else {
						Manager.instance.Gamestatus = Manager.Player_Status.Result;
						Time.timeScale = 0f;
					}
				}
		}
	}
	/// <summary>
	/// Stops the current beam attack when a hero falls. For a Laser or Cannon gun it clears
	/// bulletmanager.busy, then hides every Rayset object that is active.
	/// </summary>
	public void Rayreset()
	{ 
		if(Manager.instance.hero[num].Guntype == Manager.Bullet_Type.Laser || Manager.instance.hero[num].Guntype == Manager.Bullet_Type.Cannon)
		{
			bulletmanager.busy = false;
		}
			if (Rayset[0].activeSelf) {
				Rayset[0].SetActive (false);
			}
			if (Rayset[1].activeSelf) {
				Rayset[1].SetActive (false);
			}
			if (Rayset[2].activeSelf) {
				Rayset[2].SetActive (false);
			}
			if (Rayset[3].activeSelf) {
				Rayset[3].SetActive (false);
			}
		
	}

	/// <summary>
	/// Sets the active slot directly; the next Update draws and refills slots by this value.
	/// </summary>
	public void Getnum(int a)
	{
		num = a;
	}

	/// <summary>
	/// HP is not clamped here. A value at or below 0 is clamped for the bar and treated as a fall
	/// in Update.
	/// </summary>
	public void DamageIncome(float Atkin)
	{
		StatData.choose [num].PlayerHp -= Atkin;
	}

	/// <summary>
	/// Each of the three slots comes back at half its max HP, e.g. 120 max gives 60.
	/// </summary>
	public void resethp()
	{
		StatData.choose[0].PlayerHp = StatData.choose[0].PlayerMaxHp/2f;
		StatData.choose[1].PlayerHp = StatData.choose[1].PlayerMaxHp/2f;
		StatData.choose[2].PlayerHp = StatData.choose[2].PlayerMaxHp/2f;
	}

	/// <summary>
	/// Two-step revive driven by con.checkclick. The first call mutes all audio, sets checkclick,
	/// zeroes con.timedis, registers adsCallbackRevive and shows an ad. A later call while
	/// checkclick is true restores half HP, hides the markers and panel, resumes play, spends one
	/// revive and puts the audio mute flags back from the saved settings.
	/// </summary>
	public void reviveoption()
	{
		if (con.checkclick) {
			resethp();
			if (x1.activeSelf) {
				x1.SetActive (false);
			}
			if (x2.activeSelf) {
				x2.SetActive (false);
			}
			if (x3.activeSelf) {
				x3.SetActive (false);
			}
			if(revive.activeSelf)
			{
				revive.SetActive(false);
			}
			Manager.instance.Gamestatus = Manager.Player_Status.Playing;
			con.timedis = 1;
			dead--;
			con.checkclick = false;
			Time.timeScale = 1f;
			Manager.instance.BGMaudio.mute = Manager.instance.muteBGM;
			Manager.instance.Effectaudio.mute = Manager.instance.muteEffect;
			Manager.instance.Damageaudio.mute = Manager.instance.muteEffect;
			Manager.instance.Gunaudio.mute = Manager.instance.muteEffect;
		} else {
			Manager.instance.BGMaudio.mute = true;
			Manager.instance.Effectaudio.mute = true;
			Manager.instance.Damageaudio.mute = true;
			Manager.instance.Gunaudio.mute = true;
			con.checkclick = true;
			con.timedis = 0;
			Manager.instance.ads.updateCallback(adsCallbackRevive);
			Manager.instance.ads.onClickShowAdsOnce ();
		}
	}

	/// <summary>
	/// Either ad result sets the four audio sources back to the saved BGM and effect mute settings.
	/// </summary>
	public void adsCallbackRevive(string result)
	{
		if(result.Equals("success") )
		{
			Manager.instance.BGMaudio.mute = Manager.instance.muteBGM;
			Manager.instance.Effectaudio.mute = Manager.instance.muteEffect;
			Manager.instance.Damageaudio.mute = Manager.instance.muteEffect;
			Manager.instance.Gunaudio.mute = Manager.instance.muteEffect;
		}else
		{
			Manager.instance.BGMaudio.mute = Manager.instance.muteBGM;
			Manager.instance.Effectaudio.mute = Manager.instance.muteEffect;
			Manager.instance.Damageaudio.mute = Manager.instance.muteEffect;
			Manager.instance.Gunaudio.mute = Manager.instance.muteEffect;
		}
		
	}

	/// <summary>
	/// Adds heal to the active hero and caps the result at max, e.g. 90 HP plus 20 heal with max
	/// 100 gives 100.
	/// </summary>
	public void Heal(float heal)
	{
		if(StatData.choose[num].PlayerHp+heal < StatData.choose[num].PlayerMaxHp)
		{
			StatData.choose[num].PlayerHp += heal;
		}
		else
		{
			StatData.choose[num].PlayerHp = StatData.choose[num].PlayerMaxHp;
		}
	}
}
