/*
 * Spawns monsters and pickups into a battle scene and steps the engine. The tests check how each
 * kind moves, hurts the hero and is counted when it leaves. They also check how hits, burn, frost
 * and fever change HP and speed, and how pickups pay out.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MonsterTests : EngineTest
{
    [Fact]
    public void Monsters()
    {
        BattleScene s = Battle();
        HeroStatus hero = s.player.choose[0];
        // Slot 5 holds a ground monster with no gun of its own: Bomber stats, 5 attack.
        Scriptmon mon = Spawn("Bomber", 5, 3.5f, -2.5f);
        Engine.Step(10);
        Assert.Equal("Walk", mon.skeletonAnimation.AnimationName);
        Engine.Step(30);
        Assert.Equal("Attack", mon.skeletonAnimation.AnimationName);
        // The bomber has walked, started attacking and hit once within 40 steps: 100 - 5 = 95.
        Assert.Equal(95f, hero.PlayerHp);
        Engine.Step(60);
        Assert.Equal(90f, hero.PlayerHp);
        Assert.True(StepUntil(() => !mon.gameObject.activeSelf, 60 * 10));
        Assert.True(s.bg.crash2);
        // After the first two hits every loss is a multiple of 5, and more than five further hits
        // land before the bomber goes.
        Assert.Equal(0f, (100 - hero.PlayerHp - 10) % 5);
        Assert.True(hero.PlayerHp < 100 - 10 - 5 * 5);
        Assert.Equal(1, s.monsters.countkill);
        Assert.Equal(1, s.player.moncount);
        Assert.Equal(1, ActiveIn("Gold"));
        Engine.Step(62);
        Assert.False(s.bg.crash2);
    }

    [Fact]
    public void GoblinsTakeTheirFirstLookAndStatsOnEverySpawn()
    {
        Battle();
        GameObject spine = ObjectPool.instance.getPoolObject("Shooter", 1);
        Scriptmon mon = spine.GetComponent<Scriptmon>();
        // A material left from an earlier life.
        mon.planeRenderer.materials = new[] { new Material() };
        spine.SetActive(true);
        // Activation replaces the stale material with the first of mats.
        Assert.Same(mon.mats[0], mon.planeRenderer.material);
        // A goblin drawn as a sprite has no materials.
        GameObject sprite = ObjectPool.instance.getPoolObject("Shooter", 1);
        mon = sprite.GetComponent<Scriptmon>();
        mon.mats = new Material[0];
        sprite.AddComponent<SpriteRenderer>();
        sprite.SetActive(true);
        // With no materials and a sprite renderer, the goblin still resets to its 40 HP on spawn.
        Assert.Equal(40f, mon.HP);
    }

    // The stage's own waves stay away while one monster is watched.
    static BattleScene Quiet()
    {
        BattleScene s = Battle();
        s.loading.gameObject.SetActive(false);
        return s;
    }

    [Fact]
    public void FaroahRetreatsAndIsCountedWithoutADrop()
    {
        BattleScene s = Quiet();
        Scriptmon mon = Spawn("Shooterrun", 4, 0.5f, -2.5f);
        Engine.Step(30);
        float x = mon.transform.position.x;
        Engine.Step(30);
        Assert.True(mon.transform.position.x > x);
        Assert.True(StepUntil(() => !mon.gameObject.activeSelf, 60 * 25));
        Assert.True(mon.transform.position.x > 14);
        // It leaves past x 14 and counts toward countkill but not moncount, drops no gold and
        // never hurts the hero.
        Assert.Equal(1, s.monsters.countkill);
        Assert.Equal(0, s.player.moncount);
        Assert.Equal(0, ActiveIn("Gold"));
        Assert.Equal(100f, s.player.choose[0].PlayerHp);
    }

    [Fact]
    public void FlydinoAttacksThenFliesAway()
    {
        BattleScene s = Quiet();
        Scriptmon mon = Spawn("Flyhight", 8, 0, 0);
        // The spawn point given is overridden: the flydino enters at x 10, above y 1.9.
        Assert.True(mon.transform.position.x == 10 && mon.transform.position.y > 1.9f);
        Assert.True(StepUntil(() => !mon.gameObject.activeSelf, 60 * 20));
        Assert.True(mon.transform.position.y > 5.5f);
        Assert.True(mon.transform.position.x < -2.4f);
        Assert.Equal(1, s.monsters.countkill);
        float lost = 100 - s.player.choose[0].PlayerHp;
        // It has flown off above y 5.5 and past the vehicle's side; the hero lost a multiple of 4,
        // at least four hits' worth.
        Assert.True(lost >= 4 * 4 && lost % 4 == 0);
    }

    [Fact]
    public void BubbleBurstsOnTheVehicleAndStunsTheGun()
    {
        BattleScene s = Battle();
        Scriptmon bubble = Spawn("Bubble", 21, 0, 0, 10);
        Assert.Equal(300f, bubble.MHP);
        Assert.True(StepUntil(() => !bubble.gameObject.activeSelf, 60 * 10));
        // Bursting costs the hero 25 * 1.5 = 37.5 HP, stuns the gun and is not counted as a kill.
        Assert.Equal(100f - 25 * 1.5f, s.player.choose[0].PlayerHp);
        Assert.True(s.guns.stun);
        Assert.True(s.bg.crash2);
        Assert.Equal(0, s.monsters.countkill);
        // Compared as strings, so float digits that ToString rounds away do not matter.
        Assert.Equal(new Vector3(10, 1, 0).ToString(), bubble.transform.position.ToString());
        Assert.Equal(1, ActiveIn("Effect"));
    }

    [Fact]
    public void HitTakesDefenceLessPierceAndAtLeastOne()
    {
        Battle();
        Scriptmon mon = Spawn("Shooter", 1, 8, -2.5f);
        mon.Def = 5;
        mon.Damage = 10;
        mon.Pierce = 2;
        mon.Hit();
        // 10 damage against defence 5 less pierce 2 takes 7: 40 - 7 = 33.
        Assert.Equal(33f, mon.HP);
        mon.Pierce = 8;
        // Pierce 8 passes defence 5, yet the hit stays at 10, no more: 33 - 10 = 23.
        mon.Hit();
        Assert.Equal(23f, mon.HP);
        mon.Damage = 1;
        mon.Pierce = 0;
        // 1 damage less defence 5 would be negative, so the floor of 1 applies: 22 left.
        mon.Hit();
        Assert.Equal(22f, mon.HP);
        // The health bar scales to 22 / 40 = 0.55.
        Assert.Equal(22f / 40f, mon.heathbar.transform.localScale.x, 4);
        Assert.Equal(new[] { 7, 10, 1 }, ObjectPool.instance.Textpools.Where(t => t.activeSelf).Select(t => t.GetComponent<ShowDamage>().Damageincome));
        mon.Damage = 30;
        // 30 - 5 = 25 is more than the 22 left, so the monster dies and leaves, and its bar drops
        // to 0.
        mon.Hit();
        Assert.True(mon.Dead);
        Assert.False(mon.gameObject.activeSelf);
        Assert.Equal(0f, mon.heathbar.transform.localScale.x);
    }

    [Fact]
    public void BurnAndFrostWearOffOrEndEarly()
    {
        Battle();
        Scriptmon mon = Spawn("Shooter", 1, 8, -2.5f);
        mon.Damage = 6;
        // A burn driven by Damage 6 takes 6 HP over 60 steps.
        mon.BurnSet();
        Engine.Step(60);
        Assert.Equal(40f - 6f, mon.HP, 1);
        // Zeroing Burntime and calling Checkburn ends the burn early; the tint goes back and the
        // HP holds at 34.
        mon.Burntime = 0;
        mon.Checkburn();
        Assert.False(mon.Burn);
        Assert.Equal(1f, mon.skeletonAnimation.Skeleton.g);
        Engine.Step(60);
        Assert.Equal(34f, mon.HP, 1);
        mon.FrostSet();
        // A second FrostSet does not stack: speed is 0.6 / 2 = 0.3, not a quarter, with red at
        // 0.5.
        mon.FrostSet();
        Assert.Equal(0.3f, mon.speed, 4);
        Assert.Equal(0.5f, mon.skeletonAnimation.Skeleton.r);
        Engine.Step(60 * 3 + 2);
        Assert.False(mon.Frost);
        Assert.Equal(0.6f, mon.speed, 4);
    }

    [Fact]
    public void EveryTwentiethKillStartsFeverOnce()
    {
        BattleScene s = Battle();
        s.player.moncount = 18;
        Scriptmon first = Spawn("Shooter", 1, 8, -2.5f), second = Spawn("Shooter", 1, 8, -2.5f);
        first.Removemon();
        // Removing the same monster twice counts once: 18 becomes 19.
        first.Removemon();
        Assert.Equal(19, s.player.moncount);
        Assert.False(s.bg.onfever);
        // The kill that makes 20 starts fever and shows its text; two gold drops are out.
        second.Removemon();
        Assert.True(s.bg.onfever);
        Assert.Contains(ObjectPool.instance.Textpools, t => t.activeSelf && t.GetComponent<ShowDamage>().textDamage.text == "Fever Time!!");
        Assert.Equal(2, ActiveIn("Gold"));
        Engine.Step(2);
        Assert.True(s.bg.FeverText.activeSelf);
        // Two steps in, the fever text is shown and its scale has not grown past 1.9.
        Assert.True(s.bg.FeverText.transform.localScale.x < 1.9f);
        Engine.Step(60 * 10);
        Assert.False(s.bg.onfever);
        Assert.False(s.bg.FeverText.activeSelf);
    }

    [Fact]
    public void MonsterShots()
    {
        BattleScene s = Battle();
        HeroStatus hero = s.player.choose[0];
        s.bg.Bossfight = true;
        // A level-4 shooter at x -1 fires at once; its shot carries the shooter's Atk, 3 + 0.5 * 4
        // = 5, and the hero loses exactly that.
        Scriptmon shooter = Spawn("Shooter", 1, -1, -2.5f, 4);
        Engine.Step(2);
        Assert.Equal(1, ActiveIn("MonsterBullet"));
        MonsterShot shot = ObjectPool.instance.monsterbullets.First(o => o.activeSelf).GetComponent<MonsterShot>();
        Assert.Equal(shooter.Atk, shot.getdam);
        Assert.True(StepUntil(() => hero.PlayerHp < 100, 60 * 5));
        Assert.Equal(100f - shooter.Atk, hero.PlayerHp);
    }

    [Fact]
    public void Pickups()
    {
        BattleScene s = Battle();
        Arm(s, Manager.Bullet_Type.Normal);
        GameObject coin = ObjectPool.instance.getPoolObject("Gold", 11);
        coin.transform.position = new Vector3(3, 0, 0);
        coin.SetActive(true);
        Gold gold = coin.GetComponent<Gold>();
        // The coin falls to the ground, y -2.9 or lower, within 40 steps, then drifts left 0.5 per
        // 30 steps.
        Assert.True(StepUntil(() => gold.ground, 40));
        Assert.True(coin.transform.position.y <= -2.9f);
        float x = coin.transform.position.x;
        Engine.Step(30);
        Assert.Equal(x - 0.5f, coin.transform.position.x, 2);
        // Presses on the coin each step until a shot catches it, within 200 steps.
        for (int i = 0; i < 200 && !gold.shot; i++)
        {
            Press(s, coin.transform.position.x, coin.transform.position.y);
            Engine.Step();
        }
        Input.mouseButtonHeld = false;
        Assert.True(StepUntil(() => !coin.activeSelf, 200));
        Assert.Equal(3, s.player.moneyget);
        Assert.Equal("3", gold.GoldText.text);
    }

    static T Pick<T>(string pool, int slot) where T : ScriptItem
    {
        GameObject go = ObjectPool.instance.getPoolObject(pool, slot);
        go.transform.position = new Vector3(0, -3, 0);
        go.SetActive(true);
        Engine.Step();
        T item = go.GetComponent<T>();
        // Calls Shotcheck instead of firing, then waits up to 200 steps for the item to go.
        item.Shotcheck();
        StepUntil(() => !go.activeSelf, 200);
        return item;
    }

    [Fact]
    public void FeverDoublesGoldDiamondsCountAndHeartsHealToTheCap()
    {
        BattleScene s = Battle();
        s.bg.onfever = true;
        Pick<Gold>("Gold", 11);
        // Under fever one coin pays 2 * 3 = 6.
        Assert.Equal(6, s.player.moneyget);
        Pick<Diamond>("Diamond", 12);
        Assert.Equal(1, s.player.diamondget);
        s.player.choose[0].PlayerHp = 50;
        Pick<Heart>("Heart", 13);
        // Each heart heals 30: 50 to 80, and the next from 80 only to the cap of 100.
        Assert.Equal(80f, s.player.choose[0].PlayerHp);
        Pick<Heart>("Heart", 13);
        Assert.Equal(100f, s.player.choose[0].PlayerHp);
    }

    [Fact]
    public void ClearTheField()
    {
        BattleScene s = Battle();
        MonManeger m = s.monsters;
        m.wave = s.waves.basewave.Count - 1;
        m.start = true;
        // Wave is set to the last one, which spawns three monsters within 60 * 8 steps.
        Assert.True(StepUntil(() => m.countmonsterwave == 3, 60 * 8));
        Scriptmon[] live = ObjectPool.instance.ObjectPools.Values.SelectMany(l => l).Where(o => o.activeSelf).Select(o => o.GetComponent<Scriptmon>()).Where(o => o != null).ToArray();
        // Two kills pass the last wave's threshold of 3 * 0.8 - 1; the third monster is left.
        live[0].Removemon();
        live[1].Removemon();
        GameObject coin = ObjectPool.instance.getPoolObject("Gold", 11);
        coin.transform.position = new Vector3(2, -3, 0);
        coin.SetActive(true);
        // clearmon appears within two seconds; two steps later it has killed the third monster,
        // counted it (moncount 3) and collected the coin.
        Assert.True(StepUntil(() => m.clearmon.activeSelf, 60 * 2));
        Engine.Step(2);
        Assert.True(live[2].Dead);
        Assert.Equal(3, s.player.moncount);
        Assert.True(coin.GetComponent<Gold>().shot);
        Engine.Step(60);
        Assert.False(m.clearmon.activeSelf);
        // clearmon hides after 60 steps, and the result screen's end object follows within 60 * 20
        // steps.
        Assert.True(StepUntil(() => s.result.end.activeSelf, 60 * 20));
    }
}
