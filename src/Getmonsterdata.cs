/*
 * Copies each monster's stats and offer values from the shared Manager configuration into this
 * object's Scriptmon list when the object starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class Getmonsterdata : MonoBehaviour {
    public List<Scriptmon> monster = new List<Scriptmon>();

	// Use this for initialization
	void Start () {
        // Both lists share one index, so monster needs at least as many entries as monsterconfig
        // or the lookup throws.
        for (int a = 0; a < Manager.instance.monsterconfig.Count; a++ )
        {
            // HP and MHP both take status.hp, so each monster starts at full health.
            monster[a].HP= Manager.instance.monsterconfig[a].status.hp;
            monster[a].MHP = Manager.instance.monsterconfig[a].status.hp;
            monster[a].Atk = Manager.instance.monsterconfig[a].status.atk;
            monster[a].Def = Manager.instance.monsterconfig[a].status.def;
            monster[a].speed = Manager.instance.monsterconfig[a].status.speed;
            monster[a].offer.hp = Manager.instance.monsterconfig[a].offer.hp;
            monster[a].offer.atk = Manager.instance.monsterconfig[a].offer.atk;
            monster[a].offer.def = Manager.instance.monsterconfig[a].offer.def;
            monster[a].offer.speed = Manager.instance.monsterconfig[a].offer.speed;
        }
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
