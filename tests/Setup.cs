using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts from an empty engine and its own PlayerPrefs folder.
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "squad-game-tests", Guid.NewGuid().ToString());
    }

    public void Dispose()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        if (Directory.Exists(Application.persistentDataPath))
        {
            Directory.Delete(Application.persistentDataPath, true);
        }
    }

    // The battle scene after its first frame, when every Start has run, for a player past the
    // battle tutorial, whose prompts would pause the battle.
    protected static BattleScene Battle(int level = 0, bool endless = false)
    {
        BattleScene s = BattleScene.Build(level, endless);
        s.manager.tutorial = 10;
        Engine.Step();
        return s;
    }

    // A device whose locale writes decimals with a comma and groups digits with a dot.
    protected static void CommaDecimals()
    {
        var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        culture.NumberFormat.NumberDecimalSeparator = ",";
        culture.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = culture;
    }

    protected static Text Label(BattleScene s) => s.With<Text>("Label");

    protected static Scriptmon Spawn(string pool, int slot, float x, float y, int level = 0)
    {
        GameObject go = ObjectPool.instance.getPoolObject(pool, slot);
        Scriptmon mon = go.GetComponent<Scriptmon>();
        mon.Level = level;
        go.transform.position = new Vector3(x, y, 0);
        go.SetActive(true);
        return mon;
    }

    protected static void Press(BattleScene s, float x, float y)
    {
        Input.mousePosition = s.camera.WorldToScreenPoint(new Vector3(x, y, 0));
        Input.mouseButtonHeld = true;
    }

    // Steps until the condition holds, at most `frames` frames; gives whether it held.
    protected static bool StepUntil(Func<bool> done, int frames)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            Engine.Step();
        }
        return done();
    }

    // Puts hero `gun` in the first squad slot and its gun in the bullet manager.
    protected static HeroStatus Arm(BattleScene s, Manager.Bullet_Type gun)
    {
        s.player.choose[0] = s.manager.hero[(int)gun];
        s.player.Setchar1();
        return s.player.choose[0];
    }

    protected static int ActiveIn(string pool) => ObjectPool.instance.ObjectPools[pool].Count(o => o.activeSelf);
}
