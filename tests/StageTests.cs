/*
 * Tests stage loading, wave spawning, the kill threshold that advances a wave, boss waves, endless
 * mode and the result screen. Tests build battles at chosen levels and either set monsters.start
 * to begin spawning or wait for loading to set it. They then step frames until a condition holds.
 * Finish forces a result with fixed rewards, so the result tests can check money, diamonds, stars,
 * best records, music and the ad kind.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : EngineTest
{
    [Fact]
    public void StageLoading()
    {
        // Level 1 loads two monster waves around a treasure wave. Each entry keeps its name, level
        // and size, and a "Time" entry sits in the treasure wave.
        BattleScene s = Battle(1);
        var waves = s.waves.basewave;
        Assert.Equal(new[] { "monsterwave", "treasurewave", "monsterwave" }, waves.Select(w => w.wavetype));
        Assert.Equal(new[] { "Shooter", "Flyhight", "Shooter" }, ((Monsterwave)waves[0]).monster.Select(n => n.name));
        Monsternode last = ((Monsterwave)waves[2]).monster[2];
        Assert.Equal(2, last.level);
        Assert.Equal(1f, last.size);
        Monsternode pause = ((Treasurewave)waves[1]).monster[1];
        Assert.Equal("Time", pause.name);
        Assert.Equal(1f, pause.size);
        Assert.False(s.monsters.start);
        // start turns true by itself within 15 seconds. By then the gauge is full and the loading
        // objects are hidden, and a shooter follows within 3 seconds.
        Assert.True(StepUntil(() => s.monsters.start, 60 * 15));
        Assert.Equal(1f, s.loading.loadguage.localScale.x);
        Assert.False(s.loading.loadscene.activeSelf);
        Assert.False(s.loading.gameObject.activeSelf);
        Assert.True(StepUntil(() => ActiveIn("Shooter") > 0, 60 * 3));
    }

    // Each later map's levels spawn every entry they name, and its seventh level ends in a boss.
    [Fact]
    public void LaterMapsSpawnEveryEntryTheyName()
    {
        var names = new HashSet<string>();
        // Engine.Reset runs before each level, because the engine state is static and the base
        // class resets only once per test.
        for (int level = 7; level < 35; level++)
        {
            Engine.Reset();
            BattleScene s = Battle(level);
            MonManeger m = s.monsters;
            foreach (Basewave wave in s.waves.basewave)
            {
                // The cast in the last branch relies on every wave being a monster, treasure or
                // boss wave.
                List<Monsternode> entries = wave is Monsterwave mw ? mw.monster : wave is Treasurewave tw ? tw.monster : ((Bosswave)wave).monster;
                for (int i = 0; i < entries.Count; i++)
                {
                    // "Time" entries spawn nothing, so they are left out of the names and the
                    // spawn check.
                    if (entries[i].name == "Time")
                    {
                        continue;
                    }
                    names.Add(entries[i].name);
                    if (wave is Monsterwave monsterwave)
                    {
                        // The matching check method spawns entry i directly, without a frame, and
                        // monsterclone must be active afterwards. The entry name is shown if the
                        // assertion fails.
                        m.checkmonster(entries[i].name, i, monsterwave);
                    }
                    else if (wave is Treasurewave treasurewave)
                    {
                        m.checktreasure(entries[i].name, i, treasurewave);
                    }
                    else
                    {
                        m.checksummon(entries[i].name, i, (Bosswave)wave);
                    }
                    Assert.True(m.monsterclone.activeSelf, entries[i].name);
                }
            }
            // Boss waves end exactly the levels with level % 7 == 6, for example 13 % 7 = 6. Those
            // levels also spawn their boss.
            Assert.Equal(level % 7 == 6, s.waves.basewave.Last() is Bosswave);
            if (s.waves.basewave.Last() is Bosswave boss)
            {
                m.checkboss(boss.bossname, boss);
                Assert.Contains(s.boss, b => b.activeSelf);
            }
        }
        // Across levels 7 to 34, the collected names must include all ten listed entries.
        Assert.Subset(names, new HashSet<string> { "Boomber", "Speeder", "Tanker", "Jumper", "Tower", "Trap", "Treasure", "Hostage", "Tower4", "Jumper3" });
    }

    [Fact]
    public void AMapsLastLevelEndsWithItsOwnTuneAndTheOnceOnlyAd()
    {
        // Level 13 is a map's last level. Compared with level 0 in Result, it plays BGMclip[6]
        // instead of [5] and requests the "once" ad instead of an interstitial.
        BattleScene s = Battle(13);
        Finish(s, 80);
        Manager m = s.manager;
        Assert.Equal(3, m.star[13]);
        Assert.Same(m.BGMclip[6], m.BGMaudio.clip);
        s.result.end.AddComponent<Gamesceneadscontrol>().showads();
        Assert.Equal(new[] { "once" }, m.ads.requests);
    }

    [Fact]
    public void StageWaves()
    {
        BattleScene s = Battle(0);
        // Setting start skips the wait for loading.
        s.monsters.start = true;
        Assert.True(StepUntil(() => ActiveIn("Shooter") > 0, 60 * 3));
        GameObject first = ObjectPool.instance.ObjectPools["Shooter"].First(o => o.activeSelf);
        Assert.True(first.transform.position.x > 9.5f);
        Assert.Equal(-2.5f, first.transform.position.y);
        Assert.Equal(0.3977921f, first.transform.localScale.x);
        Assert.Equal(1, first.GetComponent<Scriptmon>().Level);
        // Play returns the frames it ran, which are used in the failure message. The stage ends
        // after six waves and twelve kills.
        int frames = s.Play(60 * 120);
        Assert.True(s.result.end.activeSelf, "the result panel shows after " + frames + " frames");
        Assert.Equal(6, s.monsters.wave);
        Assert.Equal(12, s.player.moncount);
        Assert.Equal(Manager.Player_Status.Result, s.manager.Gamestatus);
    }

    [Fact]
    public void NextWaveWaitsForKillsBeyondFourFifthsLessOne()
    {
        BattleScene s = Battle(0);
        s.monsters.start = true;
        // Eight seconds are enough for the first wave's three spawns, and the wave has not
        // advanced yet.
        Engine.Step(60 * 8);
        // Three spawns: the wave needs more than 3 * 0.8 - 1 = 1.4 kills.
        Assert.Equal(3, s.monsters.countmonsterwave);
        Assert.Equal(0, s.monsters.wave);
        GameObject[] live = ObjectPool.instance.ObjectPools["Shooter"].Where(o => o.activeSelf).ToArray();
        // One kill is not more than 1.4, so the wave stays. The second kill passes the threshold,
        // and the wave advances within a second, leaving countkill at 2 - 3 = -1.
        live[0].GetComponent<Scriptmon>().Removemon();
        Engine.Step(60);
        Assert.Equal(0, s.monsters.wave);
        live[1].GetComponent<Scriptmon>().Removemon();
        Assert.True(StepUntil(() => s.monsters.wave == 1, 60));
        // The kills are taken off with the wave's count, so the third spawn carries over.
        Assert.Equal(-1, s.monsters.countkill);
    }

    [Fact]
    public void TimeEntryPausesWithoutSpawningOrCounting()
    {
        BattleScene s = Battle(0);
        var wave = new Monsterwave { wavetype = "monsterwave" };
        wave.monster.Add(new Monsternode { name = "Time", size = 3 });
        wave.monster.Add(new Monsternode { name = "Shooter", level = 2, size = 1 });
        // The new wave is put first so it runs before the stage's own waves.
        s.waves.basewave.Insert(0, wave);
        s.monsters.start = true;
        // The Time entry holds the shooter back for at least 240 frames, and it is not counted
        // itself.
        Engine.Step(60 * 4);
        Assert.Equal(0, ActiveIn("Shooter"));
        Assert.Equal(0, s.monsters.countmonsterwave);
        Assert.True(StepUntil(() => ActiveIn("Shooter") == 1, 60 * 5));
        // One counted spawn needs no kill, so the wave ends at once and carries it over.
        Assert.Equal(1, s.monsters.wave);
        Assert.Equal(-1, s.monsters.countkill);
    }

    [Fact]
    public void BubbleEntrySpawnsFromItsPoolAndNeedsNoKill()
    {
        BattleScene s = Battle(3);
        s.monsters.start = true;
        Assert.True(StepUntil(() => ActiveIn("Bubble") == 1, 60 * 5));
        // The shooter before it counts; the bubble does not.
        Assert.Equal(1, s.monsters.countmonsterwave);
        Assert.Equal(2, ObjectPool.instance.Bubblepools.Single(o => o.activeSelf).GetComponent<Scriptmon>().Level);
    }

    [Fact]
    public void BossWaveRunsUntilTheBossDies()
    {
        BattleScene s = Battle(6);
        // Wave 2 is level 6's boss wave. The boss's MHP is expected to be 400 + 60 * 5 = 700. The
        // fight sets Bossfight and BGMclip[1], and the wave holds while other monsters still
        // spawn.
        s.monsters.wave = 2;
        s.monsters.start = true;
        Assert.True(StepUntil(() => s.boss[0].activeSelf, 60));
        Scriptmon boss = s.boss[0].GetComponent<Scriptmon>();
        Assert.Equal(400f + 60f * 5, boss.MHP);
        Assert.True(s.bg.Bossfight);
        Assert.Same(s.manager.BGMclip[1], s.manager.BGMaudio.clip);
        Engine.Step(60 * 10);
        Assert.Equal(2, s.monsters.wave);
        Assert.True(ActiveIn("Flyhight") + ActiveIn("Shooter") > 0);
        // With the boss's HP at 0 the wave advances to 3, Bossfight clears, and Result follows.
        boss.HP = 0;
        Assert.True(StepUntil(() => s.monsters.wave == 3, 60 * 30));
        Assert.False(s.bg.Bossfight);
        Assert.True(StepUntil(() => s.manager.Gamestatus == Manager.Player_Status.Result, 60 * 5));
    }

    [Fact]
    public void EndlessMode()
    {
        BattleScene s = Battle(0, true);
        MonManeger m = s.monsters;
        // The squad outlives every crash, so the waves are not cut short.
        s.manager.hero[0].PlayerHp = s.manager.hero[0].PlayerMaxHp = 100000;
        // Low treasure and level-up counters make the treasure and the level-up come within the
        // first waves.
        m.treasurecount = 3;
        m.waveuplevel = 14;
        m.start = true;
        Assert.True(StepUntil(() => m.wave == 2, 60 * 20));
        // Four spawns, a treasure on the fourth normal wave, then a level up and one more spawn.
        Assert.Equal(4, ActiveIn("Shooter") + ActiveIn("Shooterrun"));
        Assert.Equal(5, m.countuse);
        Assert.Equal(1, ActiveIn("Box") + ActiveIn("Hostage"));
        Assert.Equal(3, m.level);
        Assert.Equal(5, m.monstercount);
        Assert.Equal(0, m.treasurecount);
        // Spawning leaves no empty object behind.
        Assert.DoesNotContain(Engine.objects, o => o.name == "New Game Object");
        // A bosscount of 12 brings a boss on the next wave, with Bossfight and crash2 on. Removing
        // the boss finishes that wave, and summoncount becomes 4 while bosscount returns to 0.
        m.bosscount = 12;
        Assert.True(StepUntil(() => m.wave == 3, 60 * 20));
        Assert.True(StepUntil(() => s.boss.Any(b => b.activeSelf), 60 * 20));
        Assert.True(s.bg.Bossfight && s.bg.crash2);
        s.boss.First(b => b.activeSelf).GetComponent<Scriptmon>().Removemon();
        Assert.True(StepUntil(() => m.wave == 4, 60 * 30));
        Assert.Equal(4, m.summoncount);
        Assert.Equal(0, m.bosscount);
    }

    /// <summary>
    /// Finish returns whether or not the result panel opens within twenty seconds, so callers
    /// assert on it themselves.
    /// </summary>
    static void Finish(BattleScene s, float hpLeft)
    {
        s.manager.hero[0].PlayerHp = hpLeft;
        s.player.moneyget = 30;
        s.player.diamondget = 2;
        s.player.moncount = 10;
        s.monsters.wave = 3;
        s.manager.Gamestatus = Manager.Player_Status.Result;
        StepUntil(() => s.result.end.activeSelf, 60 * 20);
    }

    [Fact]
    public void Result()
    {
        BattleScene s = Battle(0);
        Finish(s, 80);
        Manager m = s.manager;
        Assert.True(s.result.end.activeSelf);
        // Money is 1000 + 30 and diamonds are 20 + 2. Eighty HP left earns three stars, Levelclear
        // moves past level 0, and the total is saved.
        Assert.Equal(1030, m.money);
        Assert.Equal(22, m.diamond);
        Assert.Equal(3, m.star[0]);
        Assert.Equal(1, m.Levelclear);
        Assert.Equal(3, m.waverank);
        Assert.Equal(1030, PlayerPrefs.GetInt("money"));
        Assert.Equal(new[] { "30", "2", "10" }, s.result.score.Select(t => t.text));
        Assert.True(s.result.starobj.All(o => o.activeSelf));
        Assert.Same(m.BGMclip[5], m.BGMaudio.clip);
        var ads = s.result.end.AddComponent<Gamesceneadscontrol>();
        ads.showads();
        Assert.Equal(new[] { "interstitial" }, m.ads.requests);
    }

    [Fact]
    public void ResultKeepsTheBestStarsAndLevelclear()
    {
        BattleScene s = Battle(0);
        s.manager.star[0] = 3;
        s.manager.Levelclear = 4;
        // Fifty HP lights only two stars, but the stored best of 3 stars and Levelclear of 4 are
        // kept.
        Finish(s, 50);
        Assert.Equal(3, s.manager.star[0]);
        Assert.Equal(4, s.manager.Levelclear);
        Assert.Equal(2, s.result.starobj.Count(o => o.activeSelf));
    }

    [Fact]
    public void EndlessResultShowsTheWaveAndNoStars()
    {
        BattleScene s = Battle(0, true);
        s.manager.waverank = 5;
        // Endless mode shows wave 3 as the score and keeps the better waverank of 5. It stores no
        // stars and hides the star block.
        Finish(s, 0);
        Assert.Equal("3", s.result.wavescore.text);
        Assert.Equal(5, s.manager.waverank);
        Assert.Equal(0, s.manager.star[0]);
        Assert.False(s.result.starblock.activeSelf);
        Assert.True(s.result.starobj.All(o => !o.activeSelf));
    }
}
