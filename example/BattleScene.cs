// Builds the battle scene in code as the Unity scene would hold it (the engine and its scene files
// are not part of this project), and plays the mouse as a player would.
using System;
using System.IO;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class BattleScene
{
    public GameObject root, tank;
    public Manager manager;
    public PlayerStatus player;
    public BulletManager guns;
    public HPManager squad;
    public MonManeger monsters;
    public BgMove bg;
    public ObjectPool pool;
    public Result result;
    public GameplayStart loading;
    public Wavestagedata waves;
    public Camera camera;
    public EffectManager effects;
    public GameObject[] boss, wheels;
    public gameplaytutorial tutorial;
    int prompts;

    public static TextAsset Data(string name) => new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", name)));

    // Every object hangs under one inactive root until the scene is wired, so Awake and OnEnable
    // come after the wiring, as on a scene load.
    public GameObject Go(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent((parent ?? root).transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public T With<T>(string name, float x = 0, float y = 0) where T : Component, new() => Go(name, x, y).AddComponent<T>();

    // An empty scene, inactive until its objects are wired; the Manager comes first.
    public static BattleScene Empty()
    {
        var s = new BattleScene();
        s.root = new GameObject("Scene");
        s.root.SetActive(false);
        s.manager = s.With<Manager>("Manager");
        s.manager.BGMaudio = s.With<AudioSource>("BGM");
        s.manager.Effectaudio = s.With<AudioSource>("Effect sound");
        s.manager.Damageaudio = s.With<AudioSource>("Damage sound");
        s.manager.Gunaudio = s.With<AudioSource>("Gun sound");
        // Blank clips stand in for the game's sounds.
        s.manager.Effectclip = Clips(6);
        s.manager.Gunclip = Clips(14);
        s.manager.BGMclip = Clips(7);
        return s;
    }

    /// <summary>
    /// Wires every component the battle needs under the inactive root, then activates it and sets
    /// the level last. Templates are registered in pool slots before the loops that wire items and
    /// MonsterBullets read them back.
    /// </summary>
    public static BattleScene Build(int level, bool endless)
    {
        BattleScene s = Empty();
        s.camera = s.With<Camera>("Main Camera");
        s.bg = s.With<BgMove>("Background");
        // The tank is tagged and given a collider so hits can find it; the monster shots and the
        // bubble get it as their target below.
        s.tank = s.Go("Tank", -6.5f, -2f);
        s.tank.tag = "Tank";
        s.tank.AddComponent<CircleCollider2D>().radius = 1.5f;
        s.wheels = new[] { s.Go("Wheel 0", -1, -1, s.tank), s.Go("Wheel 1", 1, -1, s.tank) };
        foreach (GameObject wheel in s.wheels)
        {
            wheel.AddComponent<Animator>();
            wheel.AddComponent<Wheelcontroler>().Bg = s.bg;
            wheel.AddComponent<Wheelsprint>().Bg = s.bg;
        }
        // BgMove switches this label on while fever lasts and off after its ten seconds, so it
        // starts hidden.
        s.bg.FeverText = Hidden(s.Go("Fever text"));
        s.bg.FeverText.transform.localScale = new Vector3(1.9f, 1.9f, 1);
        s.bg.FeverText.AddComponent<FeverTextScript>();
        GameObject gun = s.Go("GunPos", -5.5f, -1.5f);
        // Both spawn points sit to the right, at x 10: ground monsters use the low one (y -2.5)
        // and fliers the high one (y 3). Scriptmon places spawns at its backend position.
        GameObject ground = s.Go("Ground spawn", 10f, -2.5f);
        GameObject sky = s.Go("Sky spawn", 10f, 3f);
        GameObject store = s.Go("Store", -7f, 4.5f);

        var hero = s.With<GetHeroConfig>("Hero config");
        hero.jsontext = Data("hero.json");
        hero.config = Data("config.json");

        s.player = s.With<PlayerStatus>("Player status");
        s.squad = s.With<HPManager>("HP manager");
        s.guns = s.With<BulletManager>("Bullet manager");
        s.effects = s.With<EffectManager>("Effect manager");
        s.effects.TowerBoom = s.Go("Tower boom").transform;
        s.monsters = s.With<MonManeger>("Monster manager");
        s.pool = s.With<ObjectPool>("Object pool");
        var waves = s.waves = s.With<Wavestagedata>("Wave data");
        var loading = s.loading = s.With<GameplayStart>("Loading");

        var change = s.With<changechar>("Gameplay input");
        change.imgchange = new Sprite[9];
        change.MainChar = s.Go("Main char");
        change.MainChar.AddComponent<SpriteRenderer>();
        change.SubChar = s.Go("Sub char");
        change.SubChar.AddComponent<SpriteRenderer>();

        // The battle tutorial holds its prompt panels, so they hide with it once it is done.
        PlayerStatus p = s.player;
        s.tutorial = s.With<gameplaytutorial>("Battle tutorial");
        // Each prompt is one object shared by PlayerStatus and the tutorial, parented under the
        // tutorial so hiding it hides them all. Play waits for tutorialLD before closing a prompt.
        p.tutorialLU = s.tutorial.tutorialLU = s.Go("Tutorial LU", 0, 0, s.tutorial.gameObject);
        p.tutorialL = s.tutorial.tutorialL = s.Go("Tutorial L", 0, 0, s.tutorial.gameObject);
        p.tutorialLD = s.tutorial.tutorialLD = s.Go("Tutorial LD", 0, 0, s.tutorial.gameObject);
        p.bg2 = s.Go("bg2");
        p.bt2 = s.Go("bt2");
        p.bg3 = s.Go("bg3");
        p.bt3 = s.Go("bt3");
        p.arrow = s.Go("Arrow");
        p.chat = s.With<Text>("Chat");
        p.gunpicture = s.With<SpriteRenderer>("Gun picture");
        p.startgame = loading;
        p.pausemanu = Hidden(s.Go("Pause menu"));
        p.graybg = Hidden(s.Go("Gray"));
        p.bulletset = s.guns;
        // Three hero buttons, one per squad slot, match amountcharbutton and the three HeroStatus
        // entries in choose.
        p.Btn = new GameObject[3];
        p.Btnmain = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            p.Btn[i] = s.Go("Hero button " + i);
            p.Btn[i].AddComponent<SpriteRenderer>();
            p.Btnmain[i] = s.Go("Hero main button " + i);
        }
        p.GameplayInput = change.gameObject;
        p.HeroPic = s.Go("Hero picture");
        p.HeroPic.AddComponent<SpriteRenderer>();
        p.Tip = Hidden(s.Go("Tip"));
        p.choose = Enumerable.Range(0, 3).Select(i => new HeroStatus()).ToList();
        p.amountcharbutton = 3;

        HPManager h = s.squad;
        h.HP = s.Go("HP");
        h.MP = s.Go("MP");
        h.MP1 = s.Go("MP1");
        h.MP2 = s.Go("MP2");
        h.MP3 = s.Go("MP3");
        h.MHP = s.Go("Max HP");
        h.MMP = s.Go("Max MP");
        h.SMMP = s.Go("Small max MP");
        h.x1 = s.Go("x1");
        h.x2 = s.Go("x2");
        h.x3 = s.Go("x3");
        h.MP1B = s.Go("MP1 back");
        h.MP2B = s.Go("MP2 back");
        h.MP3B = s.Go("MP3 back");
        // The revive panel starts hidden; its continuedie points back at the panel itself and at
        // this HPManager.
        h.revive = Hidden(s.Go("Revive"));
        h.con = h.revive.AddComponent<continuedie>();
        h.con.thisobj = h.revive;
        h.con.hpcheck = h;
        h.con.number = s.With<Text>("Countdown");
        h.Rayset = new[] { s.Go("Ray 0"), s.Go("Ray 1"), s.Go("Ray 2"), s.Go("Ray 3") };
        // StatData and Player are the same PlayerStatus; Scriptmon.Removemon reaches the kill
        // count through StatData.
        h.StatData = h.Player = p;
        h.Gameplay = change;
        h.bulletmanager = s.guns;

        BulletManager g = s.guns;
        g.Effectuse = s.effects;
        g.GunPos = gun;
        g.Status = p.gameObject;
        g.MainHPMP = h.gameObject;
        g.Tag = Hidden(s.Go("Aim tag"));
        g.Nobullet = Hidden(s.Go("No bullet"));
        g.camera = s.camera;
        g.weaponTransform = g.startP = gun.transform;

        waves.startgame = loading;
        // Thirty-five level files, level0.json to level34.json, one per entry of Manager.star.
        waves.jsontext = Enumerable.Range(0, 35).Select(i => Data("level" + i + ".json")).ToArray();
        loading.pool = s.pool;
        loading.monsterspawn = s.monsters;
        loading.loadscene = s.Go("Loading overlay");
        loading.loadguage = s.Go("Loading gauge").transform;

        // The pool's templates, in ObjectPool's slots.
        ObjectPool pl = s.pool;
        pl.TextpoolsObject = s.Go("Text pool");
        // The highest slot used below is 40, so 41 amounts are needed.
        pl.amount = new int[41];
        // Slot 0 holds 20 player bullets with a 0.5 collider.
        var bullet = s.Template("Bullet", 0, 20, 0.5f).AddComponent<Bullet>();
        bullet.gameObject.AddComponent<SpriteRenderer>();
        bullet.BgEffect = s.bg;
        bullet.Status = p;
        bullet.BulletManager = g;
        bullet.MainHPMP = h;
        bullet.Effectuse = s.effects;
        bullet.camera = s.camera;
        // The cannon's three rays start across the beam: the gun point, a little above and below.
        bullet.startpoint = gun.transform;
        // These two points are children of the gun, one unit above and below it, so they follow
        // the gun.
        bullet.startpoint2 = s.Go("Ray point above", 0, 1, gun).transform;
        bullet.startpoint3 = s.Go("Ray point below", 0, -1, gun).transform;
        bullet.RayStart = s.Go("Ray start", 0, 0, bullet.gameObject);
        bullet.RayLength = s.Go("Ray length", 0, 0, bullet.gameObject);
        bullet.BigRayStart = s.Go("Big ray start", 0, 0, bullet.gameObject);
        bullet.BigRayStart.AddComponent<Animator>();
        bullet.BigRayLength = s.Go("Big ray length", 0, 0, bullet.gameObject);
        // Ray pieces are children of the bullet and start hidden.
        foreach (GameObject ray in new[] { bullet.RayStart, bullet.RayLength, bullet.BigRayStart, bullet.BigRayLength })
        {
            ray.SetActive(false);
        }
        var shot = s.Template("MonsterBullet", 2, 10, 0.2f).AddComponent<MonsterShot>();
        shot.gameObject.AddComponent<SpriteRenderer>();
        shot.carpos = s.tank;
        shot.SendDam = h.gameObject;
        // Radius 0 means Template adds no collider, so effects and damage labels cannot be hit.
        GameObject effect = s.Template("Effect", 3, 10);
        effect.AddComponent<Animator>();
        var blast = effect.AddComponent<ExplotionControl>();
        blast.camera = s.camera;
        blast.weaponTransform = gun.transform;
        // Slot 18 is where Scriptmon.Hit and Removemon fetch their floating text from.
        GameObject label = s.Template("Text", 18, 20);
        label.AddComponent<ShowDamage>().textDamage = label.AddComponent<Text>();

        // Giving the shooter a MonsterBullet makes Scriptmon.atk fire a shot instead of damaging
        // the squad directly.
        s.Monster<Goblin>("Shooter", 1, 2.5f, ground).gameObject.AddComponent<MonsterBullet>();
        s.Monster<Faroah>("Shooterrun", 4, 0.8f, ground);
        s.Monster<Flydino>("Flyhight", 8, 0.7f, sky);
        s.Monster<Flydino2>("Flyswing", 9, 0.7f, sky);
        var bubble = s.Monster<Bubble>("Bubble", 21, 0.6f, s.Go("Bubble spawn", 10f, 1f));
        bubble.Effect = s.effects;
        bubble.carpos = s.tank.transform;
        bubble.Bulletcontrol = g;
        // Each of these slots gets 40 HP, 3 attack, 2 defence and 0.5 speed.
        foreach (int slot in new[] { 5, 6, 7, 10, 16, 17, 19, 20 })
        {
            // Endless waves also draw these slots; ground monsters stand in for them all.
            Inspector(s.Monster<Goblin>("Slot " + slot, slot, 1f, ground), 40, 3, 2, 0.5f);
        }
        // Slots 22-37 hold the "2" and "3" forms, each of its first form's kind; 38-40 the towers.
        string[] kinds = { "Shooter", "Shooterrun", "Bomber", "Speeder", "Tanker", "Flyhight", "Flyswing", "Jumper" };
        // Slots 22 to 29 are tier 2 and 30 to 40 tier 3. Slot 22 gives Shooter2, a Goblin with
        // radius 4.5, 60 HP, 3 attack and 2 defence, plus a MonsterBullet. Slot 30 wraps to
        // kinds[0] and gives Shooter3 with 80 HP. Slots 38 to 40 give Tower2, Tower3 and Tower4.
        for (int slot = 22; slot <= 40; slot++)
        {
            int tier = slot < 30 ? 2 : 3;
            string kind = slot < 38 ? kinds[(slot - 22) % 8] : "Tower";
            string name = slot < 38 ? kind + tier : kind + (slot - 36);
            Scriptmon mon = kind == "Shooterrun" ? s.Monster<Faroah>(name, slot, 0.8f, ground)
                : kind == "Flyhight" ? s.Monster<Flydino>(name, slot, 0.7f, sky)
                : kind == "Flyswing" ? s.Monster<Flydino2>(name, slot, 0.7f, sky)
                : s.Monster<Goblin>(name, slot, kind == "Shooter" ? 4.5f : 1f, ground);
            // Stats grow with tier: HP 20 + 20 × tier (60 or 80), attack 1 + tier, defence equal
            // to tier.
            Inspector(mon, 20 + 20 * tier, 1 + tier, tier, 0.5f);
            if (kind == "Shooter")
            {
                mon.gameObject.AddComponent<MonsterBullet>();
            }
        }
        // Slots 11 and 12 are the ones Scriptmon.Removemon draws gold and diamond drops from.
        var coin = s.Item<Gold>("Gold", 11, 10);
        coin.GoldText = s.With<Text>("Gold counter");
        coin.Goldamount = 3;
        s.Item<Diamond>("Diamond", 12, 5).DiamondText = s.With<Text>("Diamond counter");
        var heart = s.Item<Heart>("Heart", 13, 3);
        heart.Hpset = h;
        heart.heal = 30;
        // This runs after every template exists; it skips empty slots and non-items, and gives
        // each item the store position, background and player status.
        foreach (ScriptItem item in pl.prefabObj.Where(o => o != null).Select(o => o.GetComponent<ScriptItem>()).Where(i => i != null))
        {
            item.Store = store.transform;
            item.Bg = s.bg;
            item.Status = p;
        }

        // The four bosses of MonManeger.checkboss, with the stats an inspector would give them.
        s.boss = new[]
        {
            s.Boss<Goblin>("Fastshoot", 0.4f, ground),
            s.Boss<Flydino2>("Flyswing boss", 3f, sky),
            s.Boss<Flydino>("Meteoride", 1f, sky),
            s.Boss<Faroah>("Stuner", 1.5f, ground),
        };
        s.boss[0].AddComponent<MonsterBullet>();
        // This runs after the bosses exist, so every MonsterBullet, pooled or boss, aims from its
        // own position at the tank.
        foreach (MonsterBullet gunner in pl.prefabObj.Concat(s.boss).Where(o => o != null).Select(o => o.GetComponent<MonsterBullet>()).Where(b => b != null))
        {
            gunner.MonPos = gunner.transform;
            gunner.HeroPos = s.tank.transform;
        }

        MonManeger m = s.monsters;
        m.wavedata = waves;
        m.Bg = s.bg;
        m.Spawnpoint = sky;
        m.clearmon = Hidden(s.Go("Clear monster"));
        // The clear-monster area starts hidden, with a radius 20 collider.
        m.clearmon.AddComponent<CircleCollider2D>().radius = 20f;
        m.clearmon.AddComponent<Clearmonster>();
        m.Boss = s.boss;
        s.tutorial.manager = m;

        var json = s.With<Jsonmonster>("Monster data");
        json.jsontext = Data("monster.json");
        // Picks the templates in slots 1, 4, 5, 6, 7, 8, 9 and 10, in that order, as the eight
        // monsters monster.json fills; for example i = 2 takes slot 5.
        json.monster = Enumerable.Range(0, 8).Select(i => pl.prefabObj[new[] { 1, 4, 5, 6, 7, 8, 9, 10 }[i]].GetComponent<Scriptmon>()).ToArray();
        s.With<Getmonsterdata>("Monster config").monster = json.monster.ToList();

        Result r = s.result = s.Go("Result", 0, 3).AddComponent<Result>();
        r.score = new[] { s.With<Text>("Gold score"), s.With<Text>("Diamond score"), s.With<Text>("Kill score") };
        r.playscore = p;
        r.pos = s.Go("Result place").transform;
        r.starstart = new[] { s.Go("Star start 0", -4, 0), s.Go("Star start 1", 0, 4), s.Go("Star start 2", 4, 0) };
        r.starobj = new[] { Hidden(s.Go("Star 0")), Hidden(s.Go("Star 1")), Hidden(s.Go("Star 2")) };
        r.starfix = new[] { s.Go("Star place 0", -1, 1), s.Go("Star place 1", 0, 1.5f), s.Go("Star place 2", 1, 1) };
        r.end = Hidden(s.Go("End panel"));
        r.wave = s.Go("Wave label");
        r.starblock = s.Go("Star block");
        r.wavescore = s.With<Text>("Wave score");
        r.monmanager = m;

        // Activation runs the components' Awake and OnEnable now that every reference is set.
        s.root.SetActive(true);
        // These are set after activation; with seven levels per map, level 9 gives map 1 and level
        // 34 gives map 4.
        s.manager.Levelchoose = level;
        s.manager.Mapnow = level / 7;
        s.manager.Endless = endless;
        return s;
    }

    static AudioClip[] Clips(int count) => Enumerable.Range(0, count).Select(i => new AudioClip()).ToArray();

    /// <summary>
    /// Returns the same object so it can wrap a Go call inline.
    /// </summary>
    public static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    // An inactive template with a collider, in pool slot `slot` with `amount` copies.
    GameObject Template(string name, int slot, int amount, float radius = 0)
    {
        // Every template is inactive and is registered in the pool's prefab and amount arrays at
        // the given slot. A later call with the same slot replaces the earlier one.
        GameObject go = Hidden(Go(name));
        if (radius > 0)
        {
            go.AddComponent<CircleCollider2D>().radius = radius;
        }
        pool.prefabObj[slot] = go;
        pool.amount[slot] = amount;
        return go;
    }

    T Item<T>(string name, int slot, int amount) where T : ScriptItem, new()
    {
        // Items share a 0.4 collider and the "Item" tag.
        GameObject go = Template(name, slot, amount, 0.4f);
        go.tag = "Item";
        return go.AddComponent<T>();
    }

    T Monster<T>(string name, int slot, float radius, GameObject spawn) where T : Scriptmon, new()
    {
        // Each monster template is pooled with six copies.
        T mon = Scripted<T>(Template(name, slot, 6, radius), spawn);
        return mon;
    }

    GameObject Boss<T>(string name, float radius, GameObject spawn) where T : Scriptmon, new()
    {
        // A boss is built like a pooled monster but is not registered in the pool.
        GameObject go = Hidden(Go(name));
        go.AddComponent<CircleCollider2D>().radius = radius;
        Inspector(Scripted<T>(go, spawn), 400, 8, 4, 0.4f);
        return go;
    }

    // Stats for monsters that monster.json does not cover, as an inspector would give them.
    static void Inspector(Scriptmon mon, float hp, float atk, float def, float speed)
    {
        // offer is set to fixed fractions of the stats. For example, 60 HP, 3 attack, 2 defence
        // and 0.5 speed give 9, 0.375, 0.25 and 0.0125.
        mon.BaseMHP = mon.BaseHP = hp;
        mon.BaseAtk = atk;
        mon.BaseDef = def;
        mon.BaseSpeed = speed;
        mon.offer = new Monsterstatus { hp = hp * 0.15f, atk = atk * 0.125f, def = def * 0.125f, speed = speed * 0.025f };
    }

    // A Spine-drawn monster with its health bar, wired to the scene.
    T Scripted<T>(GameObject go, GameObject spawn) where T : Scriptmon, new()
    {
        go.tag = "Monster";
        T mon = go.AddComponent<T>();
        // Having materials sends Scriptmon.check and Tint down the Spine path rather than to
        // Animator and SpriteRenderer.
        mon.skeletonAnimation = go.AddComponent<SkeletonAnimation>();
        mon.planeRenderer = go.AddComponent<Renderer>();
        mon.mats = new[] { new Material() };
        mon.planeRenderer.materials = new[] { new Material() };
        // Both bars sit one unit above the monster; Hit scales heathbar's width to heathbarmax's
        // width times HP/MHP.
        mon.heathbarmax = Go("Health bar max", 0, 1, go);
        mon.heathbar = Go("Health bar", 0, 1, go);
        mon.backend = spawn;
        // Through SendDam, Scriptmon.atk damages the squad and Removemon reaches the kill count.
        // Through MonsterShotManager, Removemon counts the kill and checks the boss list.
        mon.SendDam = squad.gameObject;
        mon.BG = bg.gameObject;
        mon.Bg = bg;
        mon.MonsterShotManager = monsters.gameObject;
        return mon;
    }

    // The hero buttons' click for slot n, in the order HPManager's own switch uses.
    public void HeroButton(int n)
    {
        squad.Rayreset();
        squad.Getnum(n);
        squad.Gameplay.change(n);
        // Calls Setchar1, Setchar2 or Setchar3 for n = 0, 1 or 2; any other n throws
        // IndexOutOfRangeException.
        new Action[] { player.Setchar1, player.Setchar2, player.Setchar3 }[n]();
    }

    // Holds fire at the nearest living monster, or a grounded pickup, right of the left quarter.
    public void Aim()
    {
        // The world x of the screen point just past a quarter of its width, plus half a unit.
        // Targets left of this are ignored.
        float edge = camera.ScreenToWorldPoint(new Vector3(Screen.width * 0.25f + 1, 0, 0)).x + 0.5f;
        // If nothing qualifies, the aim falls back to this point ahead of the tank, on the ground
        // line.
        Vector3 target = new Vector3(6f, -2.5f, 0);
        float best = float.MaxValue;
        // Scans every pooled object plus the bosses, active or not; the check below filters them.
        foreach (GameObject go in pool.ObjectPools.Values.SelectMany(l => l).Concat(boss))
        {
            Scriptmon mon = go.GetComponent<Scriptmon>();
            ScriptItem item = go.GetComponent<ScriptItem>();
            // A candidate must be active and either a living monster, or an item that is on the
            // ground and not yet shot.
            bool wanted = go.activeInHierarchy && ((mon != null && !mon.Dead) || (item != null && item.ground && !item.shot));
            float distance = Vector3.Distance(go.transform.position, guns.GunPos.transform.position);
            if (wanted && go.transform.position.x > edge && distance < best)
            {
                best = distance;
                target = go.transform.position;
            }
        }
        Input.mousePosition = camera.WorldToScreenPoint(target);
        Input.mouseButtonHeld = true;
    }

    // Plays until the Result panel's end shows, or the frame cap; gives the frames played.
    public int Play(int maxFrames)
    {
        int frames = 0;
        // One pass is one frame; at 60 frames a second the cap in Program is 15 minutes.
        while (!result.end.activeSelf && frames < maxFrames)
        {
            // Closes each battle tutorial prompt as a player would, in turn.
            if (Time.timeScale == 0 && player.tutorialLD.activeInHierarchy)
            {
                new Action[] { player.Tutorialhide1, player.Tutorialhide2, player.Tutorialhide3 }[prompts++]();
            }
            // The aim is set before each step so the frame sees the current target.
            Aim();
            Engine.Step();
            frames++;
        }
        return frames;
    }
}
