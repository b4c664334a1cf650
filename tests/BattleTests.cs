using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : EngineTest
{
    [Fact]
    public void GoblinFromThePoolIsKilledByANormalBulletAndCounted()
    {
        BattleScene scene = BattleScene.Build(0, false);
        Engine.Step();
        GameObject goblin = ObjectPool.instance.getPoolObject("Shooter", 1);
        goblin.transform.position = new Vector3(4, -2.5f, 0);
        goblin.GetComponent<Scriptmon>().Level = 1;
        goblin.SetActive(true);
        for (int i = 0; i < 600 && goblin.activeSelf; i++)
        {
            scene.Aim();
            Engine.Step();
        }
        Assert.False(goblin.activeSelf);
        // Shot down before it reached the vehicle, where it would crash.
        Assert.True(goblin.transform.position.x > -2.4f);
        Assert.Equal(1, scene.monsters.countkill);
        Assert.Equal(1, scene.player.moncount);
    }
}
