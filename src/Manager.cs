using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's singleton, kept across scenes: heroes, currency, progress, sound and the ad service.
/// Save and Load keep them in PlayerPrefs.
/// </summary>
public class Manager : MonoBehaviour
{
    /// <summary>
    /// Hero i carries gun i, in the order regenMP.inputinfo describes them.
    /// </summary>
    public enum Bullet_Type { Normal, Laser, Explode, Shotgun, Machinegun, Fire, Missile, Frost, Cannon }
    public enum Player_Status { Playing, Pause, Result }
    public enum Monster_Type { Shooter, Shooterrun, Bomber, Speeder, Tanker, Flyhight, Flyswing, Jumper }
    public enum Monster_Model { Model1, Model2, Model3 }

    public static Manager instance;

    public HeroStatus[] hero = new HeroStatus[9];
    public int money, diamond;
    public int Levelchoose, Mapnow, Levelclear;
    /// <summary>
    /// Best stars of each level, seven levels on each of five maps.
    /// </summary>
    public int[] star = new int[35];
    public int tutorial, waverank;
    public bool Endless;
    public Player_Status Gamestatus = Player_Status.Playing;
    /// <summary>
    /// The squad's hero ids; 10 marks an empty slot.
    /// </summary>
    public int[] Charidset = { 0, 10, 10 };
    public List<Monsterconfig> monsterconfig = new List<Monsterconfig>();
    /// <summary>
    /// Seconds since the last reward ad.
    /// </summary>
    public float timeads;
    public AdService ads = new AdService();

    public AudioSource BGMaudio, Effectaudio, Damageaudio, Gunaudio;
    public AudioClip[] Effectclip, Gunclip, BGMclip;
    public bool muteBGM, muteEffect;
    public float SetvolumeBG = 1f, SetvolumeEffect = 1f;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        for (int i = 0; i < hero.Length; i++)
        {
            // Heroes start with a full gun; MP runs from 0 to 10.
            hero[i] = new HeroStatus { id = i, Guntype = (Bullet_Type)i, PlayerMp = 10f };
        }
        foreach (Monster_Type type in System.Enum.GetValues(typeof(Monster_Type)))
        {
            monsterconfig.Add(new Monsterconfig { name = type.ToString() });
        }
    }

    void Update()
    {
        timeads += Time.deltaTime;
    }

    public void Save()
    {
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt("diamond", diamond);
        for (int i = 0; i < hero.Length; i++)
        {
            PlayerPrefs.SetInt("hero" + i, hero[i].Level);
            PlayerPrefs.SetFloat("hero" + i + "hp", hero[i].PlayerMaxHp);
            PlayerPrefs.SetFloat("hero" + i + "attack", hero[i].PlayerAtk);
            PlayerPrefs.SetFloat("hero" + i + "pirece", hero[i].Piercing);
            PlayerPrefs.SetFloat("hero" + i + "bulletuse", hero[i].BulletUse);
            PlayerPrefs.SetFloat("hero" + i + "cooldown", hero[i].cooldown);
        }
        PlayerPrefs.SetInt("Levelclear", Levelclear);
        for (int i = 0; i < star.Length; i++)
        {
            PlayerPrefs.SetInt("star" + i, star[i]);
        }
        PlayerPrefs.SetInt("tutorial", tutorial);
        PlayerPrefs.SetInt("waverank", waverank);
        PlayerPrefs.SetInt("muteBGM", muteBGM ? 1 : 0);
        PlayerPrefs.SetInt("muteEffect", muteEffect ? 1 : 0);
        PlayerPrefs.SetFloat("SetvolumeBG", SetvolumeBG);
        PlayerPrefs.SetFloat("SetvolumeEffect", SetvolumeEffect);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Only values that were saved are read, so the rest keep what config.json gave them.
    /// </summary>
    public void Load()
    {
        money = Loadint("money", money);
        diamond = Loadint("diamond", diamond);
        for (int i = 0; i < hero.Length; i++)
        {
            hero[i].Level = Loadint("hero" + i, hero[i].Level);
            hero[i].PlayerMaxHp = Loadfloat("hero" + i + "hp", hero[i].PlayerMaxHp);
            hero[i].PlayerHp = hero[i].PlayerMaxHp;
            hero[i].PlayerAtk = Loadfloat("hero" + i + "attack", hero[i].PlayerAtk);
            hero[i].Piercing = Loadfloat("hero" + i + "pirece", hero[i].Piercing);
            hero[i].BulletUse = Loadfloat("hero" + i + "bulletuse", hero[i].BulletUse);
            hero[i].cooldown = Loadfloat("hero" + i + "cooldown", hero[i].cooldown);
        }
        Levelclear = Loadint("Levelclear", Levelclear);
        for (int i = 0; i < star.Length; i++)
        {
            star[i] = Loadint("star" + i, star[i]);
        }
        tutorial = Loadint("tutorial", tutorial);
        waverank = Loadint("waverank", waverank);
        muteBGM = Loadint("muteBGM", muteBGM ? 1 : 0) == 1;
        muteEffect = Loadint("muteEffect", muteEffect ? 1 : 0) == 1;
        SetvolumeBG = Loadfloat("SetvolumeBG", SetvolumeBG);
        SetvolumeEffect = Loadfloat("SetvolumeEffect", SetvolumeEffect);
    }

    int Loadint(string key, int value)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : value;
    }

    float Loadfloat(string key, float value)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : value;
    }

    public void Effectsound(int i)
    {
        Effectaudio.PlayOneShot(Effectclip[i]);
    }

    public void Bulletsound(int i)
    {
        Gunaudio.PlayOneShot(Gunclip[i]);
    }

    public void BGMMenu()
    {
        Playmusic(0, true);
    }

    public void BGMBoss()
    {
        Playmusic(1, true);
    }

    public void Endgame(int i)
    {
        Playmusic(i, false);
    }

    void Playmusic(int i, bool loop)
    {
        BGMaudio.clip = BGMclip[i];
        BGMaudio.loop = loop;
        BGMaudio.Play();
    }
}

/// <summary>
/// One basic monster's base stats and the gain per level, as read from monster.json.
/// </summary>
[System.Serializable]
public class Monsterconfig
{
    public string name;
    public Monsterstatus status;
    public Monsterstatus offer;
}

[System.Serializable]
public struct Monsterstatus
{
    public float hp, atk, def, speed;
}
