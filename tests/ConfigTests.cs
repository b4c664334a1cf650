/*
 * Checks the values a newly built battle takes from the startup config for heroes, money, diamonds
 * and monsters, and that values stored by Manager.Save are read back in place of the config after
 * Engine.Reset.
 */
using UnityEngine;
using Xunit;

public class ConfigTests : EngineTest
{
    [Fact]
    public void StartUpConfig()
    {
        CommaDecimals();
        Manager m = Battle().manager;
        Assert.Equal("Cannon", m.hero[8].HeroName);
        Assert.Equal(150f, m.hero[8].PlayerHp);
        Assert.Equal(150f, m.hero[8].PlayerMaxHp);
        Assert.Equal(90f, m.hero[8].cooldown);
        Assert.Equal(20f, m.hero[0].PlayerAtk);
        Assert.Equal(2f, m.hero[0].Piercing);
        Assert.Equal(0.05f, m.hero[0].BulletUse);
        Assert.Equal(Manager.Bullet_Type.Cannon, m.hero[8].Guntype);
        Assert.Equal(1000, m.money);
        Assert.Equal(20, m.diamond);
        Assert.Equal(1, m.hero[0].Level);
        Assert.Equal(0, m.hero[5].Level);
    }

    [Fact]
    public void SavedValuesWinOverConfigInALaterRun()
    {
        Manager m = Battle().manager;
        m.money = 4321;
        m.hero[2].Level = 7;
        m.hero[2].PlayerAtk = 44;
        m.star[3] = 2;
        m.Save();
        // Engine.Reset and a second Battle stand for a later run; the values set above must
        // outlast it, while hero 0, left alone, keeps its config level 1.
        Engine.Reset();
        m = Battle().manager;
        Assert.Equal(4321, m.money);
        Assert.Equal(7, m.hero[2].Level);
        Assert.Equal(44f, m.hero[2].PlayerAtk);
        Assert.Equal(2, m.star[3]);
        Assert.Equal(1, m.hero[0].Level);
    }

    [Fact]
    public void MonsterConfig()
    {
        BattleScene s = Battle();
        Monsterconfig tanker = s.manager.monsterconfig[4];
        Assert.Equal("Tanker", tanker.name);
        Assert.Equal(150f, tanker.status.hp);
        Assert.Equal(6f, tanker.status.def);
        Assert.Equal(20f, tanker.offer.hp);
        Assert.Equal(40f, s.pool.prefabObj[1].GetComponent<Scriptmon>().HP);
        Scriptmon shooter = Spawn("Shooter", 1, 8, -2.5f, 3);
        // Stats grow per level: at level 3, HP is 40 + 6 * 3 = 58, attack 3 + 0.5 * 3 = 4.5 and
        // defence 2 + 0.3 * 3 = 2.9, the last compared to four places.
        Assert.Equal(40f + 6f * 3, shooter.HP);
        Assert.Equal(shooter.HP, shooter.MHP);
        Assert.Equal(3f + 0.5f * 3, shooter.Atk);
        Assert.Equal(2f + 0.3f * 3, shooter.Def, 4);
    }
}
