/*
 * Parses the monster JSON from jsontext at start. For each selected index, it writes the first
 * status and offer entries into both Manager.instance.monsterconfig and the local Scriptmon array,
 * so the two hold the same values. Indices that are not selected keep whatever values they already
 * had.
 */
using SimpleJSON;


using UnityEngine;
using UnityEngine.UI;

public class Jsonmonster : MonoBehaviour {

    public TextAsset jsontext;
    JSONNode jsondata;
    public Scriptmon[] monster;
	// Use this for initialization
	void Start () {


        jsondata = JSON.Parse(jsontext.text);
        // Both targets are indexed by JSON position, so each must hold at least as many entries as
        // the JSON monster array.
        for (int a = 0; a < jsondata["monster"].Count; a++)
        {
            // Indices 0-7, 24 and 28 onward are loaded; for example 10 and 27 are skipped, while
            // 24 and 30 are loaded.
            if( a < 8 || a > 27 || a == 24)
            {
                Manager.instance.monsterconfig[a].name = jsondata["monster"][a]["name"];
                // The chained assignment gives the parsed hp to the config hp and to both base HP
                // and base max HP.
                monster[a].BaseMHP = monster[a].BaseHP = Manager.instance.monsterconfig[a].status.hp = jsondata["monster"][a]["status"][0]["hp"].AsFloat;
                monster[a].BaseAtk = Manager.instance.monsterconfig[a].status.atk = jsondata["monster"][a]["status"][0]["attack"].AsFloat;

                monster[a].BaseDef = Manager.instance.monsterconfig[a].status.def = jsondata["monster"][a]["status"][0]["defense"].AsFloat;
                monster[a].BaseSpeed = Manager.instance.monsterconfig[a].status.speed =
                    jsondata["monster"][a]["status"][0]["speed"].AsFloat;
                monster[a].offer.hp = Manager.instance.monsterconfig[a].offer.hp = jsondata["monster"][a]["offer"][0]["hp"].AsFloat;
                monster[a].offer.atk = Manager.instance.monsterconfig[a].offer.atk =
                    jsondata["monster"][a]["offer"][0]["attack"].AsFloat;
                monster[a].offer.speed = Manager.instance.monsterconfig[a].offer.speed =
                    jsondata["monster"][a]["offer"][0]["speed"].AsFloat;
                monster[a].offer.def = Manager.instance.monsterconfig[a].offer.def =
                    jsondata["monster"][a]["offer"][0]["defense"].AsFloat;
              
                
            }
            

        }
	}
}
