/*
 * Plain data record for one hero, holding sprites, a bullet type and numeric stats, with no
 * behaviour of its own.
 */
using UnityEngine;

/// <summary>
/// Serializable lets Unity save these public fields and edit them in the Inspector.
/// </summary>
[System.Serializable]
public class HeroStatus
{
	public string HeroName;
	public int id;
	public int Level;
	public Sprite HeroPic;
	public Sprite HeroIco;
	public Sprite bulpic;
	public Sprite Gunpic;
	public Manager.Bullet_Type Guntype;
	public float PlayerHp;
	public float PlayerMaxHp;
	public float PlayerMp;
	public float PlayerAtk;
	public float Piercing;
	public float BulletUse;
	public float cooldown;
	
}
