/*
 * Serializable Basewave that adds a boss's name, level, size and monster list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Bosswave : Basewave
{
	public string bossname;
	public int bosslevel;//보스레벨 단계
	public float bosssize;//보스 사이즈
    
	/// <summary>
	/// Starts as an empty list, not null.
	/// </summary>
	public List<Monsternode> monster = new List<Monsternode>();
}
