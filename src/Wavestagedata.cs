/*
 * Builds the wave list for the chosen level from a JSON text asset indexed by
 * Manager.instance.Levelchoose, parsed with SimpleJSON in Start. Each entry of the "wave" array
 * becomes a wave object chosen by its "type": monster, boss or treasure. Each wave is filled with
 * Monsternode entries from its "monster" array and appended to basewave in file order. Unknown
 * types are logged and skipped. Afterwards startgame.load is incremented.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class Wavestagedata : MonoBehaviour {
		public GameplayStart startgame;
		public TextAsset[] jsontext;	
		private JSONNode jsondata;
		public List<Basewave> basewave = new List<Basewave>();
		// Use this for initialization
		void Start () {
			jsondata = JSON.Parse(jsontext[Manager.instance.Levelchoose].text);
				for(int i = 0 ; i < jsondata["wave"].Count ; i++){
					// Quotes are stripped from the node text before comparing, so the bare type
					// names below match.
					string wavetype = jsondata["wave"][i]["type"].ToString().Replace("\"", string.Empty);
					if(wavetype.Equals("monsterwave")){
							Monsterwave wavechange = new Monsterwave();
							wavechange.wavetype = "monsterwave";
							for(int a = 0 ; a < jsondata["wave"][i]["monster"].Count ; a++){
								Monsternode mon = new Monsternode();
								mon.name = jsondata["wave"][i]["monster"][a]["name"];
								mon.level = jsondata["wave"][i]["monster"][a]["level"].AsInt;
								mon.size = jsondata["wave"][i]["monster"][a]["size"].AsFloat;
								wavechange.monster.Add(mon);
							}
							basewave.Add(wavechange);
					}else if(wavetype.Equals("bosswave")){
						Bosswave wavechange = new Bosswave();
						wavechange.wavetype = "bosswave";
						// Boss waves carry the boss's own name, level and size as well as their
						// monster list.
						wavechange.bossname = jsondata["wave"][i]["bossname"];
						wavechange.bosslevel = jsondata["wave"][i]["bosslevel"].AsInt;
						wavechange.bosssize = jsondata["wave"][i]["bosssize"].AsFloat;
						for(int a = 0 ; a < jsondata["wave"][i]["monster"].Count ; a++){
							Monsternode mon = new Monsternode();
							mon.name = jsondata["wave"][i]["monster"][a]["name"];
							mon.level = jsondata["wave"][i]["monster"][a]["level"].AsInt;
							mon.size = jsondata["wave"][i]["monster"][a]["size"].AsFloat;
							wavechange.monster.Add(mon);
						}
						basewave.Add(wavechange);
					}else if(wavetype.Equals("treasurewave")){
						Treasurewave wavechange = new Treasurewave();
						wavechange.wavetype = "treasurewave";	
							for(int a = 0 ; a < jsondata["wave"][i]["monster"].Count ; a++){
								Monsternode mon = new Monsternode();
								// Treasure entries are read by name. "Heart" fixes size to 1, and
								// "Time" stores its "Dealy" value in size and fixes level to 1.
								// Any other name reads level and size as usual.
								if((string)jsondata["wave"][i]["monster"][a]["name"] == "Heart"){
									mon.name = jsondata["wave"][i]["monster"][a]["name"];
									mon.level = jsondata["wave"][i]["monster"][a]["level"].AsInt;
									mon.size = 1;
								}else if((string)jsondata["wave"][i]["monster"][a]["name"] == "Time"){
									mon.name = jsondata["wave"][i]["monster"][a]["name"];
									mon.size = jsondata["wave"][i]["monster"][a]["Dealy"].AsFloat;
									mon.level = 1;
								}else{
									mon.name = jsondata["wave"][i]["monster"][a]["name"];
									mon.level = jsondata["wave"][i]["monster"][a]["level"].AsInt;
									mon.size = jsondata["wave"][i]["monster"][a]["size"].AsFloat;
								}
								wavechange.monster.Add(mon);
							}
						basewave.Add(wavechange);
					}else{
							print("error wavetype");
					}
				}
				// Incremented once after the loop, whether or not any wave was recognized.
				startgame.load++;
		}
			
		
		// Update is called once per frame
		void Update () {
			
		}
	}

	/// <summary>
	/// Common base that holds only the type tag, so one list can hold every wave kind.
	/// </summary>
	[System.Serializable]
	public class Basewave{
			public string wavetype;
	}

	[System.Serializable]
	public class Monsterwave : Basewave{
			public List<Monsternode> monster = new List<Monsternode>();
	}
	[System.Serializable]
	public class Treasurewave : Basewave{
			public List<Monsternode> monster = new List<Monsternode>();
	}

	/// <summary>
	/// One spawn entry. For treasure "Time" entries, size holds the delay value instead of a scale.
	/// </summary>
	[System.Serializable]
	public class Monsternode{
		public string name;
		public int level;
		public float size;
	}
