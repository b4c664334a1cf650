/*
 * Loads starting hero and currency data at scene start: Start parses jsontext for per-hero stats
 * and config for gold, diamonds and hero levels, writes them into Manager.instance, and then calls
 * Manager.instance.Load. Because Load runs last, any values it assigns to these fields replace the
 * config defaults.
 */
using UnityEngine;

public class GetHeroConfig : MonoBehaviour {
    public TextAsset jsontext;



    public TextAsset config;
    SimpleJSON.JSONNode jsondata; //json 데이타 저장
    SimpleJSON.JSONNode jsonconfigdata; //재화, 타워 레벨 저장 데이터


	void Start () {
        jsondata = SimpleJSON.JSON.Parse(jsontext.text);
        jsonconfigdata =  SimpleJSON.JSON.Parse(config.text);

        // Indices 0 to 8 are read, so Manager.instance.hero needs at least 9 elements; only status
        // entry 0 of each hero is used.
        for(int i = 0; i < 9; i++)
        {//json 파일에서 히어로 정보들 읽어오기.
            Manager.instance.hero[i].HeroName = jsondata["hero"][i]["name"];
            // InvariantCulture makes a value such as "1.5" parse the same on devices whose locale
            // uses a comma as the decimal separator.
            Manager.instance.hero[i].PlayerHp = float.Parse(jsondata["hero"][i]["status"][0]["hp"], System.Globalization.CultureInfo.InvariantCulture);
            // PlayerMaxHp is read from the same "hp" field, so each hero starts at full health.
            Manager.instance.hero[i].PlayerMaxHp = float.Parse(jsondata["hero"][i]["status"][0]["hp"], System.Globalization.CultureInfo.InvariantCulture);
            Manager.instance.hero[i].PlayerAtk = float.Parse(jsondata["hero"][i]["status"][0]["attack"], System.Globalization.CultureInfo.InvariantCulture);
            Manager.instance.hero[i].Piercing =  float.Parse(jsondata["hero"][i]["status"][0]["pirece"], System.Globalization.CultureInfo.InvariantCulture);
            Manager.instance.hero[i].BulletUse  = float.Parse(jsondata["hero"][i]["status"][0]["bulletuse"], System.Globalization.CultureInfo.InvariantCulture);
            Manager.instance.hero[i].cooldown = float.Parse(jsondata["hero"][i]["status"][0]["cooldown"], System.Globalization.CultureInfo.InvariantCulture);
        }
        Manager.instance.money = int.Parse(jsonconfigdata["gold"]); //세이브 파일에서 현재 재화 몇인지 불러오기. 처음 시작시 저장된 파일없으면 config.json에서 읽어옴
        Manager.instance.diamond = int.Parse(jsonconfigdata["diamond"]);
        
        //세이브 파일에서 타워들 레벨 불러오기. 처음 시작시 저장된 파일없으면  config.json에서 읽어옴
        Manager.instance.hero[0].Level = int.Parse(jsonconfigdata["hero0"]);
        Manager.instance.hero[1].Level = int.Parse(jsonconfigdata["hero1"]);
        Manager.instance.hero[2].Level = int.Parse(jsonconfigdata["hero2"]);
        Manager.instance.hero[3].Level = int.Parse(jsonconfigdata["hero3"]);
        Manager.instance.hero[4].Level = int.Parse(jsonconfigdata["hero4"]);
        Manager.instance.hero[5].Level = int.Parse(jsonconfigdata["hero5"]);
        Manager.instance.hero[6].Level = int.Parse(jsonconfigdata["hero6"]);
        Manager.instance.hero[7].Level = int.Parse(jsonconfigdata["hero7"]);
        Manager.instance.hero[8].Level = int.Parse(jsonconfigdata["hero8"]);

        Manager.instance.Load();

    }
}
