/*
 * Checks the battle scene's decorative behaviours and its object pool. Each test builds a scene
 * with Battle, changes fields or input, advances the engine with Engine.Step, and then asserts on
 * transforms, animator flags, active states, played clips and pool contents. The tests cover the
 * blast effect, the background scroll and wheel spin around a crash, damage and fever labels,
 * timed tips, tags that follow a held button, bobbing images, the cannon shake, and how
 * ObjectPool's cursor hands out and grows instances.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneryTests : EngineTest
{
    [Fact]
    public void EffectsAndScenery()
    {
        BattleScene s = Battle();
        // The blast is expected at x = 2, so the effect takes its position from this spawn point.
        s.effects.Spawnpoint = s.Go("Blast", 2, 1).transform;
        s.effects.Frost = true;
        s.effects.UseEffect();
        // Single requires exactly one active effect, so the effect pool must hold no active blast
        // before UseEffect.
        GameObject blast = ObjectPool.instance.EffectPoolList.Single(o => o.activeSelf);
        Assert.True(blast.GetComponent<Animator>().GetBool("Frost"));
        Assert.Equal(4f, blast.transform.localScale.x);
        Assert.Equal(2f, blast.transform.position.x);
        // With Frost set, clip 1 is the last clip the test audio source recorded.
        Assert.Same(s.manager.Effectclip[1], s.manager.Effectaudio.played.Last());
        // The animator's Frost flag clears after 8 frames. The blast stays active until 16 frames,
        // and by then the effects' Frost flag has been reset as well.
        Engine.Step(8);
        Assert.False(blast.GetComponent<Animator>().GetBool("Frost"));
        Engine.Step(8);
        Assert.False(blast.activeSelf);
        Assert.False(s.effects.Frost);

        GameObject wheel = s.wheels[0];
        // The position is read after the first frame. Sixty frames later the background should be
        // exactly 1 unit further left, checked to two decimals.
        float x = s.bg.transform.position.x;
        Engine.Step(60);
        Assert.Equal(x - 1, s.bg.transform.position.x, 2);
        Assert.True(wheel.transform.rotation.z < 0);
        // The crash stops the wheel's animator within 2 frames and freezes its rotation. The
        // background holds near x - 1, checked to one decimal, through 50 more frames.
        s.bg.crash = true;
        Engine.Step(2);
        Assert.False(wheel.GetComponent<Animator>().enabled);
        Quaternion turned = wheel.transform.rotation;
        Engine.Step(50);
        Assert.Equal(x - 1, s.bg.transform.position.x, 1);
        Assert.Equal(turned.z, wheel.transform.rotation.z);
        // At 72 frames after the crash the animator runs again and the background has scrolled on
        // past x - 1.05.
        Engine.Step(20);
        Assert.True(wheel.GetComponent<Animator>().enabled);
        Assert.True(s.bg.transform.position.x < x - 1.05f);
    }

    [Fact]
    public void LabelsShrinkPulseAndHide()
    {
        BattleScene s = Battle();
        // The text is checked with no frame stepped after SetActive, so Damageincome must be set
        // before activation. The shown value may vary around 25, anywhere from 23 to 26.
        GameObject label = ObjectPool.instance.getPoolObject("Text", 18);
        label.GetComponent<ShowDamage>().Damageincome = 25;
        label.SetActive(true);
        int shown = int.Parse(label.GetComponent<ShowDamage>().textDamage.text);
        Assert.InRange(shown, 23, 26);
        Engine.Step(20);
        Assert.True(label.activeSelf);
        // The scale starts at 1.75 and loses 0.03 a frame, so after 20 frames it is 1.15. The next
        // frame hides the label.
        Assert.Equal(1.75f - 0.03f * 20, label.transform.localScale.x, 3);
        Engine.Step();
        Assert.False(label.activeSelf);

        var fever = s.Go("Fever label").AddComponent<FeverTextScript>();
        fever.transform.localScale = new Vector3(1.6f, 1.6f, 1);
        Engine.Step(12);
        // The expected 1.6 - 0.055 + 0.005 = 1.55 corresponds to eleven shrinking frames and one
        // growing frame out of twelve.
        Assert.Equal(1.6f - 0.005f * 11 + 0.005f, fever.transform.localScale.x, 3);

        // Show runs as a coroutine on the player component, because a coroutine cannot start on
        // the inactive tip. Show activates the tip at once and hides it again by 181 frames, three
        // seconds at 60 a frame.
        GameObject tipObject = BattleScene.Hidden(s.Go("Tip"));
        var tip = tipObject.AddComponent<ShowTip>();
        s.player.StartCoroutine(tip.Show());
        Assert.True(tipObject.activeSelf);
        Engine.Step(60 * 3 + 1);
        Assert.False(tipObject.activeSelf);

        var tag = s.Go("Tag toggle").AddComponent<HideShowTg>();
        tag.Tag = BattleScene.Hidden(s.Go("Tag"));
        // The tag follows the held button frame by frame: it shows while the button is held and
        // hides on the first frame after release.
        Input.mouseButtonHeld = true;
        Engine.Step();
        Assert.True(tag.Tag.activeSelf);
        Input.mouseButtonHeld = false;
        Engine.Step();
        Assert.False(tag.Tag.activeSelf);
    }

    [Fact]
    public void ImagesBobWithinTheirDistanceAndTheCannonShakesTheBackground()
    {
        BattleScene s = Battle();
        // The picture starts inactive so its fields are set before its first update runs.
        GameObject picture = BattleScene.Hidden(s.Go("Picture", 1, 1));
        var bob = picture.AddComponent<moveimagecontrol>();
        bob.movey = true;
        bob.movespeedx = 0.1f;
        bob.movespeedy = 0.1f;
        bob.distance = 0.5f;
        picture.SetActive(true);
        // The extremes start at the starting y of 1. A distance of 0.5 should carry y to about 0.5
        // and 1.5, with a small overshoot allowed. x stays at 1 even though movespeedx is set.
        float low = 1, high = 1;
        for (int i = 0; i < 40; i++)
        {
            Engine.Step();
            low = System.Math.Min(picture.transform.position.y, low);
            high = System.Math.Max(picture.transform.position.y, high);
        }
        Assert.Equal(1f, picture.transform.position.x);
        Assert.InRange(low, 0.35f, 0.5f);
        Assert.InRange(high, 1.5f, 1.65f);

        // One frame is stepped with Bossfight on so the position is settled before it is recorded.
        // Positions are compared through ToString, so differences below the printed precision are
        // ignored. Shot moves the background at once and restores it within 12 frames.
        s.bg.Bossfight = true;
        Engine.Step();
        Vector3 still = s.bg.transform.position;
        s.player.StartCoroutine(s.bg.Shot());
        Assert.NotEqual(still.ToString(), s.bg.transform.position.ToString());
        Engine.Step(12);
        Assert.Equal(still.ToString(), s.bg.transform.position.ToString());
    }

    [Fact]
    public void ObjectPoolHandsOutFreeInstances()
    {
        BattleScene s = Battle();
        ObjectPool pool = ObjectPool.instance;
        Assert.Same(s.pool, pool);
        // The scene registers twenty pools. ObjectPools maps each pool name to its list, for
        // example "Gold" to Gold.
        Assert.Equal(20, pool.pools.Count);
        Assert.Same(pool.Gold, pool.ObjectPools["Gold"]);
        Assert.True(pool.Textpools.All(t => t.transform.parent == pool.TextpoolsObject.transform));
        // On a fresh pool the first handout is slot 1, which shows the cursor advances before it
        // is read. The object comes back inactive, and the caller activates it.
        GameObject first = pool.getPoolObject("Heart", 13);
        Assert.False(first.activeSelf);
        Assert.Same(pool.Heart[1], first);
        first.SetActive(true);
        // Once an instance is active, the pool does not hand it out again.
        Assert.NotSame(first, pool.getPoolObject("Heart", 13));
    }

    [Fact]
    public void PoolGrowsWhenTheSlotUnderItsCursorIsBusy()
    {
        Battle();
        ObjectPool pool = ObjectPool.instance;
        // The Heart pool starts with three instances. Slots 1 and 2 are taken, and the third call
        // wraps to slot 0.
        GameObject first = pool.Heart[0];
        pool.getPoolObject("Heart", 13).SetActive(true);
        pool.getPoolObject("Heart", 13).SetActive(true);
        Assert.Same(first, pool.getPoolObject("Heart", 13));
        // The cursor is back on slot 1, which is busy, so a fourth heart is made though slot 0 is free.
        GameObject grown = pool.getPoolObject("Heart", 13);
        // amount[13] keeps the slot's count in step with the list. The grown instance comes back
        // inactive.
        Assert.Equal(4, pool.Heart.Count);
        Assert.Equal(4, pool.amount[13]);
        Assert.False(grown.activeSelf);
        // The cursor moves on to the busy last heart, and the pool grows once more. The grown hearts
        // come round last, so the next call wraps to the free slot 0.
        Assert.NotSame(grown, pool.getPoolObject("Heart", 13));
        Assert.Equal(5, pool.Heart.Count);
        // Slot 0 is free, so this call hands it out without growing the pool.
        Assert.Same(first, pool.getPoolObject("Heart", 13));
        Assert.Equal(5, pool.Heart.Count);
    }
}
