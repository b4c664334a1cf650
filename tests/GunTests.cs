/*
 * Drives each gun type through a built battle scene. A test arms the current hero with a bullet
 * type, holds the mouse at a world point with Press, steps frames and then lets go by clearing
 * Input.mouseButtonHeld. It then checks kills, monster HP and status, the hero's MP and which
 * pooled objects are active, with StepUntil bounding every wait by a number of steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GunTests : EngineTest
{
    // A shooter (40 HP and defence 2 at level 0) that stands almost still: the vehicle is stopped.
    static Scriptmon Target(BattleScene s, float x, int level = 0)
    {
        s.bg.Bossfight = true;
        return Spawn("Shooter", 1, x, -2.5f, level);
    }

    /// <summary>
    /// Counts how often the given gun clip was played on Gunaudio, one play per shot, so the MP
    /// spent can be worked out: 20 plays of clip 0 at 0.05 each leave 10 - 1 = 9.
    /// </summary>
    static int Shots(BattleScene s, int clip) => s.manager.Gunaudio.played.Count(c => c == s.manager.Gunclip[clip]);

    [Fact]
    public void Shooting()
    {
        BattleScene s = Battle();
        HeroStatus hero = Arm(s, Manager.Bullet_Type.Normal);
        GameObject goblin = ObjectPool.instance.getPoolObject("Shooter", 1);
        goblin.transform.position = new Vector3(4, -2.5f, 0);
        goblin.SetActive(true);
        // Aims anew every step because the goblin walks toward the vehicle; 600 steps bound the
        // wait, and the loop ends as soon as the goblin is gone.
        for (int i = 0; i < 600 && goblin.activeSelf; i++)
        {
            s.Aim();
            Engine.Step();
        }
        Assert.False(goblin.activeSelf);
        // Shot down before it reached the vehicle, where it would crash.
        Assert.True(goblin.transform.position.x > -2.4f);
        Assert.Equal(1, s.monsters.countkill);
        Assert.Equal(1, s.player.moncount);
        Assert.Equal(10f - 0.05f * Shots(s, 0), hero.PlayerMp, 3);
    }

    [Fact]
    public void FireBurnsAndEndsFrost()
    {
        BattleScene s = Battle();
        Arm(s, Manager.Bullet_Type.Fire);
        Scriptmon mon = Target(s, 3);
        mon.FrostSet();
        Press(s, 3, -2.5f);
        Assert.True(StepUntil(() => mon.Burn, 120));
        Input.mouseButtonHeld = false;
        Assert.False(mon.Frost);
        // Fire ends the frost at once, so the level-0 shooter is back at its full speed of 0.6.
        Assert.Equal(0.6f, mon.speed, 4);
        // The shots still in flight land first.
        Engine.Step(60);
        float hp = mon.HP;
        Engine.Step(30);
        // The burn takes 10 * 0.5 = 5 HP over these 30 steps, checked to one decimal.
        Assert.Equal(hp - 10 * 0.5f, mon.HP, 1);
        Assert.True(mon.skeletonAnimation.Skeleton.g < 1);
    }

    [Fact]
    public void MissileLocksOnAMonsterOffItsAim()
    {
        BattleScene s = Battle();
        Arm(s, Manager.Bullet_Type.Missile);
        Scriptmon mon = Target(s, 6);
        Press(s, 6, 3.5f);
        Engine.Step();
        Input.mouseButtonHeld = false;
        Assert.True(StepUntil(() => mon.HP < mon.MHP, 180));
        // One missile hit takes 25 of the shooter's 40 HP.
        Assert.Equal(40f - 25f, mon.HP);

        // Every missile in the pool locks on a monster near the gun, then one is reused, fired
        // upward, for a monster farther off.
        mon.gameObject.SetActive(false);
        Scriptmon near = Target(s, 0);
        near.HP = 100000;
        near.speed = near.startspeed = 0;
        Press(s, 0, -2.5f);
        // The condition covers the whole pool, so the wait lasts until every missile has reported
        // a distance under 6; near's huge HP and zero speed keep it alive and in place meanwhile.
        Assert.True(StepUntil(() => ObjectPool.instance.pools.All(b => b.GetComponent<Bullet>().distanceGet < 6), 60 * 20));
        Input.mouseButtonHeld = false;
        near.gameObject.SetActive(false);
        Assert.True(StepUntil(() => ActiveIn("Bullet") == 0, 180));
        Scriptmon far = Target(s, 7);
        // The press at (-4, 5) is far from the monster at x 7, so only a lock-on can bring about
        // the hit checked below.
        Press(s, -4, 5);
        Engine.Step();
        Input.mouseButtonHeld = false;
        Assert.True(StepUntil(() => far.HP < far.MHP, 180));
    }

    [Fact]
    public void ExplodeAndFrostHitAnArea()
    {
        BattleScene s = Battle();
        Arm(s, Manager.Bullet_Type.Explode);
        Scriptmon near = Target(s, 0, 3), far = Target(s, 1.5f, 3);
        Press(s, 0, -1.5f);
        Engine.Step();
        Input.mouseButtonHeld = false;
        Assert.True(StepUntil(() => near.HP < near.MHP, 120));
        Engine.Step();
        // 30 attack against defence 2.9 less pierce 1.
        Assert.Equal(58f - 28.1f, near.HP, 3);
        // The far shooter, 1.5 units off the blast point, loses the same 30 - (2.9 - 1) = 28.1 of
        // its 58 HP, so the explosion covers an area.
        Assert.Equal(58f - 28.1f, far.HP, 3);
        // One explosive shot costs 0.5 MP: 10 - 0.5 = 9.5.
        Assert.Equal(9.5f, s.player.choose[0].PlayerMp);

        Engine.Step(60);
        Arm(s, Manager.Bullet_Type.Frost);
        Press(s, 0, -1.5f);
        Engine.Step();
        Input.mouseButtonHeld = false;
        Assert.True(StepUntil(() => near.Frost && far.Frost, 120));
        // Frost halves speed: the level-3 shooter's 0.66 drops to 0.33.
        Assert.Equal(0.33f, far.speed, 4);
        Engine.Step(60 * 3 + 10);
        Assert.False(far.Frost);
        Assert.Equal(0.66f, far.speed, 4);
    }

    [Fact]
    public void ShotgunFiresFourPelletsForOneCost()
    {
        BattleScene s = Battle();
        HeroStatus hero = Arm(s, Manager.Bullet_Type.Shotgun);
        Press(s, 5, 0);
        Engine.Step();
        Input.mouseButtonHeld = false;
        Assert.Equal(4, ActiveIn("Bullet"));
        // Four pellets cost 0.4 MP in total, charged once: 10 - 0.4 = 9.6, with one active effect.
        Assert.Equal(9.6f, hero.PlayerMp, 4);
        Assert.Equal(1, ActiveIn("Effect"));
    }

    [Fact]
    public void LaserChargesThenTakesMpOncePerBeam()
    {
        BattleScene s = Battle();
        HeroStatus hero = Arm(s, Manager.Bullet_Type.Laser);
        Scriptmon mon = Target(s, 4);
        Press(s, 4, -2.5f);
        Engine.Step(30);
        Assert.Equal(10f, hero.PlayerMp);
        Assert.True(mon.HP == mon.MHP);
        Engine.Step(130);
        // One beam costs 2 MP in all, 10 - 2 = 8, and it kills the shooter while the gun stays
        // busy.
        Assert.Equal(8f, hero.PlayerMp);
        Assert.False(mon.gameObject.activeSelf);
        Assert.Equal(1, s.monsters.countkill);
        Assert.True(s.guns.busy);
    }

    [Fact]
    public void CannonChargesFiresOnReleaseAndLocksTheGun()
    {
        BattleScene s = Battle();
        HeroStatus hero = Arm(s, Manager.Bullet_Type.Cannon);
        s.monsters.Boss[0].SetActive(false);
        Scriptmon mon = Target(s, 4);
        Press(s, 4, -2.5f);
        Engine.Step(95);
        Bullet beam = ObjectPool.instance.ObjectPools["Bullet"].Single(o => o.activeSelf).GetComponent<Bullet>();
        Assert.True(beam.BigRayLength.activeSelf);
        Assert.True(beam.myAnim.GetBool("Full"));
        Assert.Equal(10f, hero.PlayerMp);
        Input.mouseButtonHeld = false;
        Engine.Step(3);
        // Release fires the charged shot, which costs 4 MP (10 to 6), and locks the gun until it
        // is no longer busy; no MP is taken after that.
        Assert.Equal(6f, hero.PlayerMp);
        Assert.True(s.guns.lockgun);
        Assert.True(mon.HP < mon.MHP);
        Assert.True(StepUntil(() => !s.guns.busy, 120));
        Assert.False(s.guns.lockgun);
        Assert.Equal(6f, hero.PlayerMp);
    }

    [Fact]
    public void CannonRaysRunAcrossTheBeam()
    {
        BattleScene s = Battle();
        Arm(s, Manager.Bullet_Type.Cannon);
        s.bg.Bossfight = true;
        Press(s, 4, -1.5f);
        Engine.Step(95);
        // One monster on the beam's centre line, one a ray above it and one a ray below.
        Scriptmon[] mons = { Spawn("Shooterrun", 4, 4, -1.5f), Spawn("Shooterrun", 4, 4, -0.5f), Spawn("Shooterrun", 4, 4, -2.5f) };
        Input.mouseButtonHeld = false;
        Engine.Step(2);
        float lost = mons[0].MHP - mons[0].HP;
        Assert.True(lost > 0);
        // Each of the three loses exactly the same HP, so the rays above and below the centre line
        // hit as hard as the centre does.
        Assert.All(mons, m => Assert.Equal(lost, m.MHP - m.HP));
    }

    [Fact]
    public void NoFiringOutOfMpInTheLeftQuarterOrWhileStunned()
    {
        BattleScene s = Battle();
        HeroStatus hero = Arm(s, Manager.Bullet_Type.Normal);
        // This is below the 0.05 that one Normal shot costs, so pressing shows Nobullet and fires
        // nothing.
        hero.PlayerMp = 0.02f;
        Press(s, 5, 0);
        Engine.Step();
        Assert.True(s.guns.Nobullet.activeSelf);
        Assert.Equal(0, ActiveIn("Bullet"));
        hero.PlayerMp = 10;
        // A screen point in the left quarter, going by the test's name: with MP back, holding
        // there still fires nothing, and Nobullet goes away.
        Input.mousePosition = new Vector3(300, 500, 0);
        Engine.Step(10);
        Assert.Equal(0, ActiveIn("Bullet"));
        Assert.False(s.guns.Nobullet.activeSelf);
        Press(s, 5, 0);
        // The stun blocks firing for at least 50 steps and has ended by step 70, when one bullet
        // is out.
        s.guns.stunwork();
        Engine.Step(50);
        Assert.Equal(0, ActiveIn("Bullet"));
        Engine.Step(20);
        Assert.Equal(1, ActiveIn("Bullet"));
    }

    [Fact]
    public void SwitchHeroInBattle()
    {
        BattleScene s = BattleScene.Build(0, false);
        s.manager.Charidset = new[] { 0, 6, 8 };
        Engine.Step();
        var c = s.player.choose;
        s.HeroButton(1);
        Assert.Equal(1, s.squad.num);
        Assert.Equal(Manager.Bullet_Type.Missile, s.guns.bullettype);
        Assert.Equal(1, s.player.now);
        Assert.False(s.player.Tip.activeSelf);
        // The missile hero's MP pays for the shots while the first hero's recharges.
        c[0].PlayerMp = 5;
        Press(s, 6, 0);
        Engine.Step(60);
        Assert.True(c[1].PlayerMp < 9.5f);
        // Over 60 steps the benched first hero regains 1.2 MP, from 5 to 6.2.
        Assert.Equal(6.2f, c[0].PlayerMp, 2);
        Input.mouseButtonHeld = false;
        s.HeroButton(2);
        Assert.Equal(Manager.Bullet_Type.Cannon, s.guns.bullettype);
        Assert.True(s.player.Tip.activeSelf);
        // The tip shown on switching to the cannon hero hides within 3 * 60 + 5 steps.
        Engine.Step(60 * 3 + 5);
        Assert.False(s.player.Tip.activeSelf);
        // Switching away from a cannon held at full ends its ball, beam and full state.
        Press(s, 6, 0);
        Engine.Step(95);
        Bullet beam = ObjectPool.instance.ObjectPools["Bullet"].Single(o => o.activeSelf).GetComponent<Bullet>();
        Assert.True(beam.myAnim.GetBool("Full"));
        s.HeroButton(0);
        Engine.Step();
        Input.mouseButtonHeld = false;
        Assert.False(beam.gameObject.activeSelf || beam.BigRayStart.activeSelf || beam.BigRayLength.activeSelf);
        Assert.False(beam.myAnim.GetBool("Full"));
        Assert.Equal(0, s.squad.num);
        Assert.Equal(Manager.Bullet_Type.Normal, s.guns.bullettype);
        Assert.Equal(0.3f, s.guns.cooldownB);
    }
}
