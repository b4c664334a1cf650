/*
 * Shows the price and image of the hero chosen by check.now and spends gold or diamonds to buy or
 * upgrade it. Prices and per-tier stat gains come from a JSON text asset parsed in Start, which
 * must run before Update or buyitem read jsondata. A hero at Level 0 costs its fixed price in
 * diamonds or gold, as its diamond flag says; levels 1 to 99 cost a computed gold price and grant
 * stats from the offer tier. Each buy attempt saves through Manager and copies the hero record
 * into check.choose.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class Buyscript : MonoBehaviour
{
    public regenMP mp;
    public TextAsset jsontext;
    private JSONNode jsondata;
    public PlayerStatus check;
    /// <summary>
    /// Index 1 marks an unowned diamond hero; index 0 is shown otherwise.
    /// </summary>
    public Sprite[] picture;
    public Image picturenow;
    public Text price, Buttontext, gold, diamond;
    // Use this for initialization
    void Start()
    {
        jsondata = JSON.Parse(jsontext.text);
        if (jsondata["hero"][0]["diamond"].AsBool && Manager.instance.hero[0].Level < 1)
        {
            picturenow.sprite = picture[1];
            price.text = jsondata["hero"][0]["price"];
        }
        else
        {
            picturenow.sprite = picture[0];
            // The cost adds 50 per ten full levels (integer division), a base of 50 and
            // upgradeprice * Level * offerprice, then truncates: Level 25, upgradeprice 10 and
            // offerprice 1.5 give 100 + 50 + 375 = 525. InvariantCulture makes "1.5" parse the
            // same in any locale.
            price.text = ((int)((50F * (Manager.instance.hero[check.now].Level / 10)) + 50 + int.Parse(jsondata["hero"][check.now]["upgradeprice"]) * Manager.instance.hero[check.now].Level * float.Parse(jsondata["hero"][check.now]["offerprice"], System.Globalization.CultureInfo.InvariantCulture))).ToString();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (jsondata["hero"][check.now]["diamond"].AsBool && Manager.instance.hero[check.now].Level < 1)
        {
            picturenow.sprite = picture[1];
        }
        else
        {
            picturenow.sprite = picture[0];
        }
        if(Manager.instance.hero[check.now].Level < 1)
        {
            price.text = jsondata["hero"][check.now]["price"];
        }
        else if(Manager.instance.hero[check.now].Level < 100)
        {
            price.text = ((int)((50F * (Manager.instance.hero[check.now].Level / 10)) + 50 + int.Parse(jsondata["hero"][check.now]["upgradeprice"]) * Manager.instance.hero[check.now].Level * float.Parse(jsondata["hero"][check.now]["offerprice"], System.Globalization.CultureInfo.InvariantCulture))).ToString();
        }
        else
        {
            // Level 100 and above shows this text, and buyitem upgrades only below 100.
            price.text = "Level Max";
        }
    }
    public void buyitem()
    {
        // If no branch matches, nothing is spent, but the text refresh, Save and copy below still
        // run.
        if (Manager.instance.hero[check.now].Level < 1 && Manager.instance.diamond >= int.Parse(jsondata["hero"][check.now]["price"]) && jsondata["hero"][check.now]["diamond"].AsBool)
        {
            Manager.instance.diamond -= int.Parse(jsondata["hero"][check.now]["price"]);
            Manager.instance.hero[check.now].Level += 1;
            Buttontext.text = "Upgrade";
            Manager.instance.Effectsound(2);
        }
        else if (Manager.instance.hero[check.now].Level < 1 && Manager.instance.money >= int.Parse(jsondata["hero"][check.now]["price"]) && !jsondata["hero"][check.now]["diamond"].AsBool)
        {
            Manager.instance.money -= int.Parse(jsondata["hero"][check.now]["price"]);
            Manager.instance.hero[check.now].Level += 1;
            Buttontext.text = "Upgrade";
            Manager.instance.Effectsound(2);
        }
        else if (Manager.instance.hero[check.now].Level > 0 && Manager.instance.hero[check.now].Level < 100 && ((int)((50F * (Manager.instance.hero[check.now].Level / 10)) + 50 + int.Parse(jsondata["hero"][check.now]["upgradeprice"]) * Manager.instance.hero[check.now].Level * float.Parse(jsondata["hero"][check.now]["offerprice"], System.Globalization.CultureInfo.InvariantCulture))) <= Manager.instance.money)
        {
            Manager.instance.money -= (int)((50F * (Manager.instance.hero[check.now].Level / 10)) + 50 + int.Parse(jsondata["hero"][check.now]["upgradeprice"]) * Manager.instance.hero[check.now].Level * float.Parse(jsondata["hero"][check.now]["offerprice"], System.Globalization.CultureInfo.InvariantCulture));
            // The tier index uses the level before the increment: levels 1 to 9 read offer[0] and
            // level 99 reads offer[9], so offer needs ten entries. Hp raises both current and max
            // HP, while bulletuse and cooldown are subtracted.
            Manager.instance.hero[check.now].PlayerHp += float.Parse(jsondata["hero"][check.now]["offer"][Manager.instance.hero[check.now].Level / 10]["hp"], System.Globalization.CultureInfo.InvariantCulture);
            Manager.instance.hero[check.now].PlayerMaxHp += float.Parse(jsondata["hero"][check.now]["offer"][Manager.instance.hero[check.now].Level / 10]["hp"], System.Globalization.CultureInfo.InvariantCulture);
            Manager.instance.hero[check.now].PlayerAtk += float.Parse(jsondata["hero"][check.now]["offer"][Manager.instance.hero[check.now].Level / 10]["attack"], System.Globalization.CultureInfo.InvariantCulture);
            Manager.instance.hero[check.now].Piercing += float.Parse(jsondata["hero"][check.now]["offer"][Manager.instance.hero[check.now].Level / 10]["pirece"], System.Globalization.CultureInfo.InvariantCulture);
            Manager.instance.hero[check.now].BulletUse -= float.Parse(jsondata["hero"][check.now]["offer"][Manager.instance.hero[check.now].Level / 10]["bulletuse"], System.Globalization.CultureInfo.InvariantCulture);
            Manager.instance.hero[check.now].cooldown -= float.Parse(jsondata["hero"][check.now]["offer"][Manager.instance.hero[check.now].Level / 10]["cooldown"], System.Globalization.CultureInfo.InvariantCulture);
            Manager.instance.hero[check.now].Level++;
            Manager.instance.Effectsound(2);
            mp.updatestat(check.now);
        }
        gold.text = Manager.instance.money.ToString();
        diamond.text = Manager.instance.diamond.ToString();
        Manager.instance.Save();
        check.choose[check.now] = Manager.instance.hero[check.now];
    }

    public void buy80item()
    {
        // Each call rechecks level and funds, so spending stops once money runs short or the hero
        // reaches 100, though every call still saves.
        for (int i = 0; i < 80; i++)
        {
            buyitem();
        }
        Manager.instance.Effectsound(2);
    }
}
