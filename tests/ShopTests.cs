/*
 * Tests the shop, which is scene 2. Shop wires a regenMP panel and a Buyscript to labels, sprites,
 * the player and hero.json. Each test then selects a hero with one of the Setchar methods and
 * spends with buyitem or buy80item. The checks cover levels, stats, gold, diamonds, saved money
 * and label text, plus the gun each hero loads. The price label refreshes only on a later
 * Engine.Step, so price assertions follow a step.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : EngineTest
{
    // The shop is scene 2: all nine heroes are loaded, with the shop panel and its buy button.
    static (BattleScene, regenMP, Buyscript) Shop()
    {
        // Set before Build so the scene is built as the shop rather than a battle.
        Application.loadedLevel = 2;
        BattleScene s = BattleScene.Build(0, false);
        s.manager.tutorial = 10;
        // Nine placeholder heroes and nine buttons with sprite renderers give every Setchar method
        // an index to fill.
        s.player.choose = Enumerable.Range(0, 9).Select(i => new HeroStatus()).ToList();
        s.player.Btn = Enumerable.Range(0, 9).Select(i => s.Go("Hero button " + i)).ToArray();
        foreach (GameObject b in s.player.Btn)
        {
            b.AddComponent<SpriteRenderer>();
        }
        var panel = s.With<regenMP>("Shop panel");
        panel.Playermp = panel.player = s.player;
        panel.Atk = Label(s);
        panel.Bul = Label(s);
        panel.Spd = Label(s);
        panel.Pirece = Label(s);
        panel.HP = Label(s);
        panel.Info = Label(s);
        panel.Level = Label(s);
        panel.Button = Label(s);
        panel.money = Label(s);
        panel.diamond = Label(s);
        panel.Speed = new Sprite();
        panel.Delay = new Sprite();
        panel.Now = s.With<SpriteRenderer>("Speed icon");
        // The buy script sits on the panel's own object and reads hero data from hero.json.
        var buy = panel.gameObject.AddComponent<Buyscript>();
        buy.mp = panel;
        buy.jsontext = BattleScene.Data("hero.json");
        buy.check = s.player;
        buy.picture = new[] { new Sprite(), new Sprite() };
        buy.picturenow = s.With<UnityEngine.UI.Image>("Price icon");
        buy.price = Label(s);
        buy.Buttontext = Label(s);
        buy.gold = Label(s);
        buy.diamond = Label(s);
        // One step runs Start on the panel and the buy script before any test acts.
        Engine.Step();
        return (s, panel, buy);
    }

    [Fact]
    public void BuyAndUpgradeAHero()
    {
        // A comma-decimal locale is set first, so the asserted numbers and text must come out the
        // same under it.
        CommaDecimals();
        var (s, panel, buy) = Shop();
        Manager m = s.manager;
        s.player.Setchar3();
        panel.inputinfo(2);
        Assert.Equal("Buy", panel.Button.text);
        Assert.Equal("Bomb :  damage principally through around ground", panel.Info.text);
        // Buying hero 2 takes money from 1000 to 200 and sets its level to 1. The button switches
        // to "Upgrade" and the new total is saved to PlayerPrefs at once.
        buy.buyitem();
        Assert.Equal(200, m.money);
        Assert.Equal(1, m.hero[2].Level);
        Assert.Equal("Upgrade", buy.Buttontext.text);
        Assert.Equal("200", buy.gold.text);
        Assert.Equal(200, PlayerPrefs.GetInt("money"));
        // Hero 0 at level 1 costs 50 * (1 / 10) + 50 + 10 * 1 * 1.5 = 65 and gains tier 0's offer.
        s.player.Setchar1();
        buy.buyitem();
        Assert.Equal(135, m.money);
        Assert.Equal(2, m.hero[0].Level);
        Assert.Equal(22f, m.hero[0].PlayerAtk);
        Assert.Equal(105f, m.hero[0].PlayerMaxHp);
        Assert.Equal(0.298f, m.hero[0].cooldown, 5);
        Assert.Equal("2", panel.Level.text);
        Assert.Equal("22", panel.Atk.text);
        // The price label updates on the next step. At level 2: 50 * (2 / 10) + 50 + 10 * 2 * 1.5
        // = 0 + 50 + 30 = 80.
        Engine.Step();
        Assert.Equal("80", buy.price.text);
    }

    [Fact]
    public void DiamondHeroIsRefusedForGoldAndBoughtWithDiamonds()
    {
        var (s, panel, buy) = Shop();
        Manager m = s.manager;
        // Hero 1 is priced in diamonds, and the starting diamonds are not enough, so gold stays
        // untouched. At 60 diamonds the purchase costs 50, leaving 10.
        s.player.Setchar2();
        buy.buyitem();
        Assert.Equal(0, m.hero[1].Level);
        Assert.Equal(1000, m.money);
        m.diamond = 60;
        buy.buyitem();
        Assert.Equal(1, m.hero[1].Level);
        Assert.Equal(10, m.diamond);
        Assert.Equal(1000, m.money);
    }

    [Fact]
    public void UpgradeStopsAtLevel100AndWhenMoneyIsShort()
    {
        var (s, panel, buy) = Shop();
        Manager m = s.manager;
        // An upgrade costing more than 10 is refused, leaving both the level and the money
        // unchanged.
        m.money = 10;
        buy.buyitem();
        Assert.Equal(1, m.hero[0].Level);
        Assert.Equal(10, m.money);
        m.hero[0].Level = 95;
        m.money = 10000000;
        // Starting from level 95, buy80item stops at the level 100 cap. Afterwards buyitem spends
        // nothing, and the next step shows "Level Max".
        buy.buy80item();
        Assert.Equal(100, m.hero[0].Level);
        int left = m.money;
        buy.buyitem();
        Assert.Equal(left, m.money);
        Engine.Step();
        Assert.Equal("Level Max", buy.price.text);
    }

    [Fact]
    public void GunRangeInTheShop()
    {
        var (s, panel, buy) = Shop();
        // Each Setchar method puts hero i in choose[i] and loads that hero's bullet type, damage
        // and cooldown into the gun.
        Action[] setchar = { s.player.Setchar1, s.player.Setchar2, s.player.Setchar3, s.player.Setchar4, s.player.Setchar5, s.player.Setchar6, s.player.Setchar7, s.player.Setchar8, s.player.Setchar9 };
        for (int i = 0; i < 9; i++)
        {
            setchar[i]();
            Assert.Same(s.manager.hero[i], s.player.choose[i]);
            Assert.Equal((Manager.Bullet_Type)i, s.guns.bullettype);
            Assert.Equal(s.manager.hero[i].PlayerAtk, s.guns.getdam);
            Assert.Equal(s.manager.hero[i].cooldown, s.guns.cooldownB);
        }
        // The shotgun spends 0.4 MP a shot; 30 shots would empty the gun without the shop's refill.
        s.player.Setchar4();
        // Fire is held at (5, -2) for 1200 frames, twenty seconds.
        Press(s, 5, -2);
        Engine.Step(60 * 20);
        Assert.True(s.manager.Gunaudio.played.Count(c => c == s.manager.Gunclip[3]) > 30);
        Assert.Equal(10f, s.player.choose[0].PlayerMp);
    }
}
