/*
 * Tests squad health and energy in HPManager. The cases cover the bars, the switch to a living
 * hero when one falls, the revive offer and its ad, pausing, and the battle tutorial. Squad sets
 * three heroes before the first frame and leaves the tutorial counter as built, while Battle marks
 * the tutorial done. Tests set hero HP and MP directly, then step frames to read the bars, num,
 * the gun type, Gamestatus and Time.timeScale.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SquadTests : EngineTest
{
    static BattleScene Squad()
    {
        BattleScene s = BattleScene.Build(0, false);
        // Charidset must be set before the first step, so Start loads these three heroes.
        s.manager.Charidset = new[] { 0, 1, 2 };
        Engine.Step();
        return s;
    }

    [Fact]
    public void SquadHealthAndEnergy()
    {
        BattleScene s = Squad();
        HPManager h = s.squad;
        List<HeroStatus> c = s.player.choose;
        c[0].PlayerHp = 50;
        c[0].PlayerMp = 5;
        c[1].PlayerMp = 4;
        // HP 50 fills half the bar and MP 5 fills half the MP bar. The active hero's MP stays at
        // 5, while the bench hero regains 0.2 over ten frames, going from 4 to 4.2, and MP2 shows
        // 0.42.
        Engine.Step(10);
        Assert.Equal(0.5f, h.HP.transform.localScale.x, 3);
        Assert.Equal(0.5f, h.MP.transform.localScale.x, 3);
        Assert.Equal(5f, c[0].PlayerMp);
        Assert.Equal(4.2f, c[1].PlayerMp, 3);
        Assert.Equal(0.42f, h.MP2.transform.localScale.x, 3);
        // When hero 0 falls, slot 1 takes over: x1 marks the fallen hero and the gun becomes hero
        // 1's Laser.
        c[0].PlayerHp = 0;
        Engine.Step();
        Assert.Equal(1, h.num);
        Assert.True(h.x1.activeSelf);
        Assert.Equal(Manager.Bullet_Type.Laser, s.guns.bullettype);
        c[1].PlayerHp = 0;
        Engine.Step();
        Assert.Equal(2, h.num);
        // Negative HP still shows as an empty bar. With every hero down, the revive offer pauses
        // the game at timeScale 0. Left unanswered for up to 600 frames, it gives way to Result
        // and dead returns to 0.
        c[2].PlayerHp = -5;
        Engine.Step();
        Assert.Equal(0f, h.HP.transform.localScale.x);
        Assert.True(h.revive.activeSelf);
        Assert.Equal(Manager.Player_Status.Pause, s.manager.Gamestatus);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(StepUntil(() => s.manager.Gamestatus == Manager.Player_Status.Result, 600));
        Assert.False(h.revive.activeSelf);
        Assert.Equal(0, h.dead);
    }

    [Fact]
    public void FallenHeroIsReplacedByTheLowestLivingSlot()
    {
        BattleScene s = Squad();
        List<HeroStatus> c = s.player.choose;
        // Slot 2 is made active first. When it falls, the lowest living slot, 0, takes over.
        // Later, with 0 and 1 down and 2 at 40 HP, slot 2 returns with its Explode gun.
        s.squad.Getnum(2);
        c[2].PlayerHp = 0;
        Engine.Step();
        Assert.Equal(0, s.squad.num);
        Assert.True(s.squad.x3.activeSelf);
        c[2].PlayerHp = 40;
        c[1].PlayerHp = 0;
        c[0].PlayerHp = 0;
        Engine.Step();
        Assert.Equal(2, s.squad.num);
        Assert.Equal(Manager.Bullet_Type.Explode, s.guns.bullettype);
    }

    [Fact]
    public void ReviveOnceThenTheNextFallEndsTheRun()
    {
        BattleScene s = Battle();
        HPManager h = s.squad;
        HeroStatus hero = s.player.choose[0];
        hero.PlayerHp = 0;
        Engine.Step();
        Assert.True(h.revive.activeSelf);
        // The first call only requests the once-only ad. The offer stays up through 600 frames,
        // and the second call restores 50 HP and resumes play.
        h.reviveoption();
        Assert.Equal(new[] { "once" }, s.manager.ads.requests);
        Assert.False(s.manager.BGMaudio.mute);
        Engine.Step(600);
        Assert.True(h.revive.activeSelf);
        h.reviveoption();
        Assert.Equal(50f, hero.PlayerHp);
        Assert.False(h.revive.activeSelf);
        Assert.Equal(Manager.Player_Status.Playing, s.manager.Gamestatus);
        Assert.Equal(1f, Time.timeScale);
        // After the single revive, the next fall goes straight to Result with no offer.
        hero.PlayerHp = 0;
        Engine.Step();
        Assert.False(h.revive.activeSelf);
        Assert.Equal(Manager.Player_Status.Result, s.manager.Gamestatus);
    }

    [Fact]
    public void Pause()
    {
        BattleScene s = Battle();
        PlayerStatus p = s.player;
        // Holding the button shows the gun's Tag. The first pause requests no ad, and Time.time
        // does not advance while timeScale is 0.
        Press(s, 5, 0);
        Engine.Step();
        Assert.True(s.guns.Tag.activeSelf);
        p.Pause();
        Assert.Equal(Manager.Player_Status.Pause, s.manager.Gamestatus);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(p.pausemanu.activeSelf && p.graybg.activeSelf);
        Assert.Empty(s.manager.ads.requests);
        float time = Time.time;
        // The button is let go while paused, on frames with no fixed step.
        Input.mouseButtonHeld = false;
        Engine.Step(60);
        Assert.Equal(time, Time.time);
        // The button was released during the pause, so the tag hides on the first frame after play
        // resumes. The second pause requests an interstitial.
        p.Playgame();
        Engine.Step();
        Assert.False(s.guns.Tag.activeSelf);
        Assert.Equal(Manager.Player_Status.Playing, s.manager.Gamestatus);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(p.pausemanu.activeSelf || p.graybg.activeSelf);
        p.Pause();
        Assert.Equal(new[] { "interstitial" }, s.manager.ads.requests);
    }

    // Aims and fires until the battle pauses, at most `frames` frames; gives whether it paused.
    static bool FightUntilPaused(BattleScene s, int frames)
    {
        // The loop ends early once a tutorial prompt sets timeScale to 0.
        for (int i = 0; i < frames && Time.timeScale > 0; i++)
        {
            s.Aim();
            Engine.Step();
        }
        return Time.timeScale == 0;
    }

    [Fact]
    public void BattleTutorial()
    {
        // Built without Battle, the tutorial counter is left as built, so the prompts run. The
        // first prompt comes with one shooter active, and later prompts come at waves 3 and 5.
        // After the last prompt the battle plays to its result and tutorial becomes 11.
        BattleScene s = BattleScene.Build(0, false);
        PlayerStatus p = s.player;
        Assert.True(FightUntilPaused(s, 60 * 20));
        Assert.Equal(Manager.Player_Status.Pause, s.manager.Gamestatus);
        Assert.True(p.tutorialL.activeSelf && p.tutorialLD.activeSelf);
        Assert.Equal(1, ActiveIn("Shooter"));
        p.Tutorialhide1();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(Manager.Player_Status.Playing, s.manager.Gamestatus);
        Assert.False(p.tutorialL.activeSelf || p.tutorialLD.activeSelf);
        Assert.Equal("Tab here to switch hero.", p.chat.text);
        Assert.True(FightUntilPaused(s, 60 * 60));
        Assert.Equal(3, s.monsters.wave);
        Assert.True(p.tutorialLU.activeSelf);
        p.Tutorialhide2();
        Assert.True(p.bg3.activeSelf && !p.bg2.activeSelf && !p.tutorialLU.activeSelf);
        Assert.True(FightUntilPaused(s, 60 * 60));
        Assert.Equal(5, s.monsters.wave);
        Assert.True(p.tutorialLU.activeSelf);
        p.Tutorialhide3();
        Assert.Equal(1f, Time.timeScale);
        s.Play(60 * 60);
        Assert.True(s.result.end.activeSelf);
        Assert.Equal(11, s.manager.tutorial);
    }

    [Fact]
    public void TutorialStaysAwayOnceDone()
    {
        BattleScene s = Battle();
        // With the tutorial done, its object stays inactive and the first shooter spawns without
        // pausing the battle.
        Assert.False(s.tutorial.gameObject.activeSelf);
        s.monsters.start = true;
        Assert.True(StepUntil(() => ActiveIn("Shooter") > 0, 60 * 3));
        Engine.Step();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(s.player.tutorialLD.activeInHierarchy);
    }
}
