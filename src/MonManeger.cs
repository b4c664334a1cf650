/*
 * Drives enemy spawning for a Unity scene in one of two modes, chosen by Manager.instance.Endless.
 * In the scripted mode, Update starts waitwave once for each entry of wavedata.basewave. waitwave
 * reads the entry's wavetype and spawns its monsters, a boss or treasures through checkmonster,
 * checkboss, checksummon and checktreasure, then waits on the kill tally before moving on; after
 * the last entry, waitend stops time and switches to the result state. In Endless mode, Update
 * restarts the Endless coroutine after every step. Each step draws random enemy types from a pool
 * that widens over time, turns every thirteenth step into a boss fight, and slowly raises levels,
 * counts and pace. The busy flag lets only one of these coroutines run at a time, and countkill
 * measured against countmonsterwave decides when a scripted wave is done.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// monsterclone, monsterscript and sizeset are shared scratch fields for every spawn path, so each
/// spawn sets them again before using them.
/// </summary>
public class MonManeger : MonoBehaviour {
    /// <summary>
    /// Scripted mode reads basewave from this object and casts each entry to Monsterwave, Bosswave
    /// or Treasurewave according to its wavetype string.
    /// </summary>
    public Wavestagedata wavedata;
    /// <summary>
    /// In scripted mode, wave is the index into basewave; in Endless mode it only counts steps.
    /// monster is the index of the next entry in the current wave's monster list.
    /// </summary>
    public int wave, monster, monsterb;
    /// <summary>
    /// Bg.Bossfight is set true when a boss appears, and each boss loop keeps summoning until it
    /// turns false; crash2 is set at the same moment.
    /// </summary>
    public BgMove Bg;

    /// <summary>
    /// busy is true while a wave coroutine runs; Update starts a new one only when busy is false
    /// and start is true.
    /// </summary>
    public bool busy;
    public bool start;
    public bool boss;

    /// <summary>
    /// Spawnpoint is where treasure-wave hearts are placed, clearmon is activated after the final
    /// scripted wave if enemies remain, and monsterclone holds the object most recently taken from
    /// the pool.
    /// </summary>
    public GameObject Spawnpoint, clearmon, monsterclone;
    /// <summary>
    /// countmonsterwave counts the spawns of the current wave that must be killed, and countkill is
    /// measured against it. After a wave, countkill drops by countmonsterwave instead of being
    /// zeroed, so any surplus or shortfall carries into the next tally.
    /// </summary>
    public int count, countkill, countmonsterwave;

    /// <summary>
    /// Slots 0 to 3 hold the four bosses. checkboss maps boss names to these slots, and the Endless
    /// boss step picks one of them at random.
    /// </summary>
    public GameObject[] Boss;

    public Manager.Monster_Type monstertype;
    public float monstersize;
    public Manager.Monster_Model monstermodel;

    /// <summary>
    /// The Scriptmon of the latest spawn, used to set its Level and to copy the position of its
    /// backend object as the spawn point.
    /// </summary>
    Scriptmon monsterscript;
    ScriptItem itemscript;

    //Endless
    public int peekcount, bosscount, monstercount, summoncount, level, waveuplevel, treasurecount, enlesswavecount, monsterrandomtype, countuse;
    /// <summary>
    /// delaywave is the span over which one wave's spawns are spread, and delayend is the pause
    /// after a wave; both shrink as Endless goes on. sizeset holds the random size factor of the
    /// latest spawn.
    /// </summary>
    public float delaywave, delayend, sizeset;

    void Start()
    {
        // Resets the tallies and flags, so nothing spawns until start is set true.
        count = 0;
        countkill = 0;
        countmonsterwave = 0;
        wave = 0;
        monster = 0;
        busy = false;
        start = false;
        // The Endless values are set only when that mode is on; in scripted mode these public
        // fields keep whatever they held.
        if (Manager.instance.Endless)
        {
            // A value of 2 means the first Endless waves draw only cases 0 and 1, Shooter and
            // Shooterrun, because Random.Range with ints excludes its upper bound.
            monsterrandomtype = 2;
            enlesswavecount = 0;
            treasurecount = 0;
            peekcount = 0;
            bosscount = 0;
            waveuplevel = 0;
            // Starting pace: 4 monsters per normal wave, 3 per boss summon round, spawn level 2,
            // spawns spread over 4 seconds, and a 2 second pause after each wave.
            monstercount = 4;
            summoncount = 3;
            level = 2;
            delaywave = 4;
            delayend = 2;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // busy is set before the coroutine starts, so the next frame cannot start a second one;
        // the coroutine clears busy when it finishes.
        if (busy == false && start == true)
        {
            if (!Manager.instance.Endless)
            {
                busy = true;
                // Once wave reaches the entry count, waitend runs instead. waitend never clears
                // busy, so no further wave starts after it.
                if (wave < wavedata.basewave.Count)
                {
                    StartCoroutine(waitwave());
                }
                else
                {
                    StartCoroutine(waitend());
                }
            }
            else
            {
                busy = true;
                StartCoroutine(Endless());
            }       
        }
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(2);
        busy = false;
    }

    IEnumerator waitend()
    {
        // After 4 seconds, timeScale 0 freezes the game and Gamestatus becomes Result. Scaled-time
        // waits such as WaitForSeconds stop advancing while timeScale is 0.
        yield return new WaitForSeconds(4);
        Time.timeScale = 0;
        Manager.instance.Gamestatus = Manager.Player_Status.Result;

    }

    /// <summary>
    /// Runs one Endless step, either a boss fight with summon rounds or a normal wave, then pauses
    /// for delayend before clearing busy.
    /// </summary>
    IEnumerator Endless()
    {
        wave++;

        // Widens the enemy pool by one type for every four waves past 4: enlesswavecount 5 gives 3
        // (cases 0 to 2), 13 gives 5, and anything above 32 gives 10, which covers cases 0 to 9.
        // At 4 or below, the starting value of 2 stays.
        if(enlesswavecount > 32)
        {
            monsterrandomtype = 10;
        }
        else
        if (enlesswavecount > 28)
        {
            monsterrandomtype = 9;
        }
        else
        if (enlesswavecount > 24)
        {
            monsterrandomtype = 8;
        }
        else
        if (enlesswavecount > 20)
        {
            monsterrandomtype = 7;
        }
        else
        if (enlesswavecount > 16)
        {
            monsterrandomtype = 6;
        }
        else if (enlesswavecount > 12)
        {
            monsterrandomtype = 5;
        }
        else
        if (enlesswavecount > 8)
        {
            monsterrandomtype = 4;
        }
        else
        if(enlesswavecount > 4)
        {
            monsterrandomtype = 3;
        }

        // bosscount rises once per normal wave, so after 12 normal waves it reaches 12 and this
        // step becomes a boss fight. Resetting it to 0 here makes every thirteenth step a boss.
        if (bosscount > 11)
        {
            bosscount = 0;
            Manager.instance.BGMBoss();
            Bg.Bossfight = true;
            Bg.crash2 = true;
            Scriptmon checkboss;
            // One random factor from 0.8 to 1.5 scales whichever boss is drawn. Random.Range(0, 4)
            // picks slot 0 to 3, and each case multiplies that slot's own base scale; the boss is
            // placed at its Scriptmon backend before activation.
            sizeset = UnityEngine.Random.Range(0.8f, 1.5f);
            switch (UnityEngine.Random.Range(0, 4))
            {
                case 0:
                    checkboss = Boss[0].GetComponent<Scriptmon>();
                    checkboss.Level = level;
                    Boss[0].transform.localScale = new Vector3(3.672707f * sizeset, 3.672707f * sizeset, 1);
                    Boss[0].transform.position = checkboss.backend.transform.position;
                    Boss[0].SetActive(true);
                    break;

                case 1:
                    checkboss = Boss[1].GetComponent<Scriptmon>();
                    checkboss.Level = level;
                    Boss[1].transform.localScale = new Vector3(0.5056782f * sizeset, 0.5056782f * sizeset, 1);
                    Boss[1].transform.position = checkboss.backend.transform.position;
                    Boss[1].SetActive(true);
                    break;

                case 2:
                    checkboss = Boss[2].GetComponent<Scriptmon>();
                    checkboss.Level = level;
                    Boss[2].transform.localScale = new Vector3(1.588657f * sizeset, 1.588657f * sizeset, 1);
                    Boss[2].transform.position = checkboss.backend.transform.position;
                    Boss[2].SetActive(true);
                    break;

                case 3:
                    checkboss = Boss[3].GetComponent<Scriptmon>();
                    checkboss.Level = level;
                    Boss[3].transform.localScale = new Vector3(0.8727004f * sizeset, 0.8727004f * sizeset, 1);
                    Boss[3].transform.position = checkboss.backend.transform.position;
                    Boss[3].SetActive(true);
                    break;
            }

            // Summon rounds repeat while the boss fight lasts. Each round spawns summoncount
            // enemies spread across delaywave; for example, 3 summons with delaywave 4 come about
            // 1.43 to 1.58 seconds apart, then the loop waits delayend plus 1 second.
            while (Bg.Bossfight)
            {
                for (int i = 0; i < summoncount; i++)
                {
                    yield return new WaitForSeconds((delaywave / summoncount) + Random.Range(0.1f, 0.25f));
                    countmonsterwave++;
                    monsterclone = null;
                    // Cases 0 to 7 match the normal-wave table, but cases 8 and 9 spawn Shooter
                    // and Shooterrun again instead of Landmine and Tower, so at monsterrandomtype
                    // 10 those two types are drawn twice as often.
                    switch (UnityEngine.Random.Range(0, monsterrandomtype))
                    {
                        case 0:
                            // Each type draws its own size range and multiplies its own base
                            // scale; for example, a Tanker with sizeset 1.5 gets a scale of 3 by
                            // 3.
                            sizeset = UnityEngine.Random.Range(0.8f, 3f);
                            monsterclone = ObjectPool.instance.getPoolObject("Shooter", 1);
                            monsterclone.transform.localScale = new Vector3(0.3977921f * sizeset, 0.3977921f * sizeset, 1);
                            break;
                        case 1:
                            sizeset = UnityEngine.Random.Range(0.8f, 2.5f);
                            monsterclone = ObjectPool.instance.getPoolObject("Shooterrun", 4);
                            monsterclone.transform.localScale = new Vector3(1.15f * sizeset, 1.15f * sizeset, 1);
                            break;
                        case 2:
                            sizeset = UnityEngine.Random.Range(0.8f, 3f);
                            monsterclone = ObjectPool.instance.getPoolObject("Bomber", 5);
                            monsterclone.transform.localScale = new Vector3(1.15f * sizeset, 1.15f * sizeset, 1);
                            break;
                        case 3:
                            sizeset = UnityEngine.Random.Range(0.8f, 3f);
                            monsterclone = ObjectPool.instance.getPoolObject("Speeder", 6);
                            monsterclone.transform.localScale = new Vector3(0.95f * sizeset, 0.95f * sizeset, 1);
                            break;
                        case 4:
                            sizeset = UnityEngine.Random.Range(0.8f, 2f);
                            monsterclone = ObjectPool.instance.getPoolObject("Tanker", 7);
                            monsterclone.transform.localScale = new Vector3(2f * sizeset, 2f * sizeset, 1);
                            break;
                        case 5:
                            sizeset = UnityEngine.Random.Range(0.8f, 2.5f);
                            monsterclone = ObjectPool.instance.getPoolObject("Flyhight", 8);
                            monsterclone.transform.localScale = new Vector3(1.35f * sizeset, 1.35f * sizeset, 1);
                            break;
                        case 6:
                            sizeset = UnityEngine.Random.Range(0.8f, 2.5f);
                            monsterclone = ObjectPool.instance.getPoolObject("Flyswing", 9);
                            monsterclone.transform.localScale = new Vector3(1.35f * sizeset, 1.35f * sizeset, 1);
                            break;

                        case 7:
                            sizeset = UnityEngine.Random.Range(0.8f, 2.5f);
                            monsterclone = ObjectPool.instance.getPoolObject("Jumper", 10);
                            monsterclone.transform.localScale = new Vector3(1.637688f * sizeset, 1.637688f * sizeset, 1);
                            break;
                        case 8:
                            sizeset = UnityEngine.Random.Range(0.8f, 3f);
                            monsterclone = ObjectPool.instance.getPoolObject("Shooter", 1);
                            monsterclone.transform.localScale = new Vector3(0.3977921f * sizeset, 0.3977921f * sizeset, 1);
                            break;
                        case 9:
                            sizeset = UnityEngine.Random.Range(0.8f, 2.5f);
                            monsterclone = ObjectPool.instance.getPoolObject("Shooterrun", 4);
                            monsterclone.transform.localScale = new Vector3(1.15f * sizeset, 1.15f * sizeset, 1);
                            break;
                    }
                    // Level and position are set before SetActive, so the object becomes active
                    // already leveled and placed at its backend position.
                    monsterscript = monsterclone.GetComponent<Scriptmon>();
                    monsterclone.transform.position = monsterscript.backend.transform.position;
                    monsterscript.Level = level;
                    monsterclone.SetActive(true);
                }
                yield return new WaitForSeconds(delayend + 1);
            }
            // A boss fight advances enlesswavecount by one and raises summoncount by one, up to a
            // cap of 12.
            enlesswavecount++;
            if(summoncount < 12)
            {
                summoncount++;
            }
          
           

        }
        else
        {
            // peekcount rises once per normal wave and resets only here. The first boosted wave is
            // therefore the sixth normal wave, and later ones come every fifth; a boosted wave
            // spawns monstercount plus 4, for example 8 instead of 4.
            if(peekcount < 5)
            {
                countuse = monstercount;
            }
            else
            {
                countuse = monstercount + 4;
                peekcount = 0;
            }

            for (int i = 0; i < countuse; i++)
            {
                // Spawns are spread over delaywave: with 4 spawns and delaywave 4, each waits 1
                // second plus 0.1 to 0.25.
                yield return new WaitForSeconds((delaywave / countuse) + Random.Range(0.1f, 0.25f));
                countmonsterwave++;
                
                // Random.Range excludes its upper bound, so monsterrandomtype is the number of
                // cases within reach.
                switch (UnityEngine.Random.Range(0, monsterrandomtype))
                {
                    case 0:
                        sizeset = UnityEngine.Random.Range(0.8f, 3f);
                        monsterclone = ObjectPool.instance.getPoolObject("Shooter", 1);
                        monsterclone.transform.localScale = new Vector3(0.3977921f * sizeset, 0.3977921f * sizeset, 1);
                        break;
                    case 1:
                        sizeset = UnityEngine.Random.Range(0.8f, 2.5f);
                        monsterclone = ObjectPool.instance.getPoolObject("Shooterrun", 4);
                        monsterclone.transform.localScale = new Vector3(1.15f * sizeset, 1.15f * sizeset, 1);
                        break;
                    case 2:
                        sizeset = UnityEngine.Random.Range(0.8f, 3f);
                        monsterclone = ObjectPool.instance.getPoolObject("Bomber", 5);
                        monsterclone.transform.localScale = new Vector3(1.15f * sizeset, 1.15f * sizeset, 1);
                        break;
                    case 3:
                        sizeset = UnityEngine.Random.Range(0.8f, 3f);
                        monsterclone = ObjectPool.instance.getPoolObject("Speeder", 6);
                        monsterclone.transform.localScale = new Vector3(0.95f * sizeset, 0.95f * sizeset, 1);
                        break;
                    case 4:
                        sizeset = UnityEngine.Random.Range(0.8f, 2f);
                        monsterclone = ObjectPool.instance.getPoolObject("Tanker", 7);
                        monsterclone.transform.localScale = new Vector3(2f * sizeset, 2f * sizeset, 1);
                        break;
                    case 5:
                        sizeset = UnityEngine.Random.Range(0.8f, 2.5f);
                        monsterclone = ObjectPool.instance.getPoolObject("Flyhight", 8);
                        monsterclone.transform.localScale = new Vector3(1.35f * sizeset, 1.35f * sizeset, 1);
                        break;
                    case 6:
                        sizeset = UnityEngine.Random.Range(0.8f, 2.5f);
                        monsterclone = ObjectPool.instance.getPoolObject("Flyswing", 9);
                        monsterclone.transform.localScale = new Vector3(1.35f * sizeset, 1.35f * sizeset, 1);
                        break;
                    case 7:
                        sizeset = UnityEngine.Random.Range(0.8f, 2.5f);
                        monsterclone = ObjectPool.instance.getPoolObject("Jumper", 10);
                        monsterclone.transform.localScale = new Vector3(1.637688f * sizeset, 1.637688f * sizeset, 1);
                        break;
                    case 8:
                        sizeset = UnityEngine.Random.Range(0.8f, 1.5f);
                        monsterclone = ObjectPool.instance.getPoolObject("Landmine", 16);
                        monsterclone.transform.localScale = new Vector3(sizeset, sizeset, 1);
                        // Undoes the count added above, so a landmine is not a spawn that must be
                        // killed.
                        countmonsterwave--;
                        break;
                    case 9:
                        sizeset = UnityEngine.Random.Range(0.8f, 1.2f);
                        monsterclone = ObjectPool.instance.getPoolObject("Tower", 19);
                        monsterclone.transform.localScale = new Vector3(0.38f * sizeset, 0.38f * sizeset, 1);
                        break;
                }
                monsterscript = monsterclone.GetComponent<Scriptmon>();
                monsterscript.Level = level;
                monsterclone.transform.position = monsterscript.backend.transform.position;
                monsterclone.SetActive(true);
            }
            // Normal waves do not wait on kills. After delayend, the wave's spawns are subtracted
            // from countkill and the tally restarts; for example, 8 spawns with 5 kills leave
            // countkill at -3.
            yield return new WaitForSeconds(delayend);
            countkill = countkill - countmonsterwave;
            countmonsterwave = 0;
            treasurecount++;
            // treasurecount reaches 4 on every fourth normal wave. A Box or a Hostage, each with
            // even odds since the draw is 0 or 1, then spawns at the wave's end and the counter
            // resets.
            if (treasurecount > 3)
            {
                if (UnityEngine.Random.Range(0, 2) < 1)
                {
                    sizeset = UnityEngine.Random.Range(0.8f, 2f);
                    monsterclone = ObjectPool.instance.getPoolObject("Box", 17);
                    monsterclone.transform.localScale = new Vector3(0.54f * sizeset, 0.54f * sizeset, 1);
                }
                else
                {
                    sizeset = UnityEngine.Random.Range(0.8f, 1.2f);
                    monsterclone = ObjectPool.instance.getPoolObject("Hostage", 20);
                    monsterclone.transform.localScale = new Vector3(0.78f * sizeset, 0.78f * sizeset, 1);
                }
                monsterscript = monsterclone.GetComponent<Scriptmon>();
                monsterclone.transform.position = monsterscript.backend.transform.position;
                monsterscript.Level = level;
                monsterclone.SetActive(true);
                
                treasurecount = 0;
            }
            peekcount++;
            bosscount++;
            waveuplevel++;
            enlesswavecount++;
            // Every 15 normal waves, level rises by one, and monstercount rises by one until it
            // reaches 18; starting from 4, that takes 14 raises.
            if(waveuplevel >= 15)
            {
               if(monstercount < 18)
                {
                    monstercount++;
                }
                level++;
                waveuplevel = 0;
            }
            // Each normal wave shortens delayend by 0.04 while it is above 0.5, so from 2 it stops
            // near 0.48 after 38 waves. delaywave drops by 0.02 while above 3.2 and settles at
            // about 3.2 after 40 waves.
            if(delayend > 0.5f)
            {
                delayend = delayend - 0.04f;
            }
            if (delaywave > 3.2f)
            {
                delaywave = delaywave - 0.02f;
            }

        }
        // Both branches end with this pause, so a normal wave waits delayend twice, the second
        // time with the value already reduced above.
        yield return new WaitForSeconds(delayend);
        busy = false;
    }

    /// <summary>
    /// Runs the basewave entry at index wave according to its wavetype string, then advances wave
    /// and clears busy. An entry with any other wavetype just advances.
    /// </summary>
    IEnumerator waitwave()
    {
        

        if (wavedata.basewave[wave].wavetype == "monsterwave")
        {
            Monsterwave wavenow = (Monsterwave)wavedata.basewave[wave];
            // An empty monster list still costs 2 seconds; with countmonsterwave at 0, the kill
            // wait below then has a threshold of -1.
            if(wavenow.monster.Count < 1)
            {
                yield return new WaitForSeconds(2);
            }
            else
            {
                monster = 0;
                while (wavenow.monster.Count > monster)
                {
                    // Spacing is 3.5 seconds divided by the entry count plus 0.1 to 0.3, so 7
                    // entries give 0.6 to 0.8 seconds each. A Time entry uses its slot to wait its
                    // size in seconds instead of spawning.
                    yield return new WaitForSeconds((3.5f / wavenow.monster.Count) + Random.Range(0.1f, 0.3f));
                    if (wavenow.monster[monster].name != "Time")
                    {
                        checkmonster(wavenow.monster[monster].name, monster, wavenow);
                        // The count is added after checkmonster, which subtracts one for entries
                        // that need no kill, so those entries net to zero.
                        countmonsterwave += 1;
                    }
                    else
                    {
                        yield return new WaitForSeconds(wavenow.monster[monster].size);
                        
                    }
                    monster += 1;
                }
            }
                // Waits until kills pass 80% of spawns minus one: with 10 spawns the threshold is
                // 7, so the wave moves on at 8 kills. On the last wave the stragglers are then
                // cleared.
                while (countkill <= countmonsterwave*0.8f - 1)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                // wave >= Count - 1 holds only on the last entry, and clearmon is activated there
                // only while some spawns are still unkilled.
                if(countkill < countmonsterwave && wave >= wavedata.basewave.Count - 1)
                {
                    yield return new WaitForSeconds(0.3f);
                    clearmon.SetActive(true);
                }
                // Subtracting instead of zeroing keeps the balance: 10 spawns and 8 kills leave
                // countkill at -2, so the two survivors, if killed later, bring it back to 0
                // instead of counting toward the next wave.
                countkill = countkill - countmonsterwave;
                countmonsterwave = 0;
                
            
            
        }
        else if (wavedata.basewave[wave].wavetype == "bosswave")
        {
            // Boss music, Bg.Bossfight and crash2 are set before the boss is placed, and the wave
            // lasts until Bg.Bossfight turns false.
            Manager.instance.BGMBoss();
            Bg.Bossfight = true;
            Bg.crash2 = true;
            Bosswave wavenow = (Bosswave)wavedata.basewave[wave];
            checkboss(wavenow.bossname, wavenow);
            while (Bg.Bossfight)
            {
                // Each round replays the wave's monster list through checksummon, restarting from
                // index 0.
                monster = 0;
                while (wavenow.monster.Count > monster)
                {
                    yield return new WaitForSeconds((3.5f / wavenow.monster.Count) + Random.Range(0.1f, 0.3f));
                    if (wavenow.monster[monster].name != "Time")
                    {
                        checksummon(wavenow.monster[monster].name, monster, wavenow);
                        countmonsterwave += 1;
                    }
                    else
                    {
                        yield return new WaitForSeconds(wavenow.monster[monster].size);
                    }
                    // If the fight ends mid-list, setting monster to Count ends the list after
                    // this entry, so no further summons come.
                    if (!Bg.Bossfight)
                    {
                        monster = wavenow.monster.Count;

                    }
                    monster += 1;
                }
                // Between rounds, it waits on the same kill threshold, then 1 more second, then
                // subtracts and restarts the tally.
                while (countkill <= countmonsterwave * 0.8f - 1)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                yield return new WaitForSeconds(1);
                countkill = countkill - countmonsterwave;
                countmonsterwave = 0;
            }

            yield return new WaitForSeconds(1);
        }
        else if (wavedata.basewave[wave].wavetype == "treasurewave")
        {
            Treasurewave wavenow = (Treasurewave)wavedata.basewave[wave];
            if(wavenow.monster.Count < 1)
            {
                yield return new WaitForSeconds(2);
            }
            else
            {
                monster = 0;
                while (wavenow.monster.Count > monster)
                {
                    yield return new WaitForSeconds((3.5f / wavenow.monster.Count) + Random.Range(0.1f, 0.3f));
                    if (wavenow.monster[monster].name != "Time")
                    {
                        // checktreasure never raises countmonsterwave, so treasures are not kills
                        // to wait for; with the tally at 0, the wait below ends once countkill is
                        // at least 0.
                        checktreasure(wavenow.monster[monster].name, monster, wavenow);
                    }
                    else
                    {
                        yield return new WaitForSeconds(wavenow.monster[monster].size);
                    }
                    monster += 1;
                }
            }
            while (countkill <= countmonsterwave * 0.8f - 1)
            {
                yield return new WaitForSeconds(0.5f);
            }
            yield return new WaitForSeconds(1);
            countkill = countkill - countmonsterwave;
            countmonsterwave = 0;
        }

        // Every handled wavetype ends here, so the next frame with busy false starts the next
        // entry or, after the last one, waitend.
        wave++;
        busy = false;

    }

    /// <summary>
    /// Spawns one treasure-wave entry. Hostage and Box come from the pool scaled by the entry's
    /// size and leveled through Scriptmon at its backend position; Heart keeps its pool scale and
    /// is placed at Spawnpoint.
    /// </summary>
    public void checktreasure(string name, int number, Treasurewave wavenow)
    {

        switch (name)
        {
            case "Hostage":
                monsterclone = ObjectPool.instance.getPoolObject("Hostage", 20);
                monsterclone.transform.localScale = new Vector3(0.78f * wavenow.monster[number].size, 0.78f * wavenow.monster[number].size, 1);
                break;
            case "Heart":
                monsterclone = ObjectPool.instance.getPoolObject("Heart", 13);
                break;
            case "Treasure":
                monsterclone = ObjectPool.instance.getPoolObject("Box", 17);
                monsterclone.transform.localScale = new Vector3(0.54f * wavenow.monster[number].size, 0.54f * wavenow.monster[number].size, 1);
                break;
        }
        if (name != "Heart")
        {
            monsterscript = monsterclone.GetComponent<Scriptmon>();
            monsterscript.Level = wavenow.monster[number].level;
            monsterclone.transform.position = monsterscript.backend.transform.position;
        }
        else
        {
            monsterclone.transform.position = Spawnpoint.transform.position;
        }
        monsterclone.SetActive(true);
    }

    /// <summary>
    /// Maps a boss name to its Boss slot (Fastshoot 0, Flyswing 1, Meteoride 2, Stuner 3), then
    /// sets its level and scale from the Bosswave and places it at its Scriptmon backend before
    /// activating it.
    /// </summary>
    public void checkboss(string name, Bosswave wavenow)
    {
        Scriptmon checkboss;
        
            switch (name)
            {
                case "Fastshoot":
                    checkboss = Boss[0].GetComponent<Scriptmon>();
                    checkboss.Level = wavenow.bosslevel;
                    Boss[0].transform.localScale = new Vector3(3.672707f * wavenow.bosssize, 3.672707f * wavenow.bosssize, 1);
                    Boss[0].transform.position = checkboss.backend.transform.position;
                    Boss[0].SetActive(true);
                    break;
                case "Flyswing":
                    checkboss = Boss[1].GetComponent<Scriptmon>();
                    checkboss.Level = wavenow.bosslevel;
                    Boss[1].transform.localScale = new Vector3(0.5056782f * wavenow.bosssize, 0.5056782f * wavenow.bosssize, 1);
                    Boss[1].transform.position = checkboss.backend.transform.position;
                    Boss[1].SetActive(true);
                    break;
                case "Meteoride":
                    checkboss = Boss[2].GetComponent<Scriptmon>();
                    checkboss.Level = wavenow.bosslevel;
                    Boss[2].transform.localScale = new Vector3(1.588657f * wavenow.bosssize, 1.588657f * wavenow.bosssize, 1);
                    Boss[2].transform.position = checkboss.backend.transform.position;
                    Boss[2].SetActive(true);
                    break;
                case "Stuner":
                    checkboss = Boss[3].GetComponent<Scriptmon>();
                    checkboss.Level = wavenow.bosslevel;
                    Boss[3].transform.localScale = new Vector3(0.8727004f * wavenow.bosssize, 0.8727004f * wavenow.bosssize, 1);
                    Boss[3].transform.position = checkboss.backend.transform.position;
                    Boss[3].SetActive(true);
                    break;
            }
        
        
    }

    /// <summary>
    /// Spawns one monster-wave entry by name from the pool and scales the type's base scale by the
    /// entry's size; for example, a Tanker2 of size 1.2 gets a scale of 2.76. Names ending in 2 or
    /// 3 use their own pool keys and scales, and Boomber maps to the pool key Bomber.
    /// </summary>
    public void checkmonster(string name, int number, Monsterwave wavenow)
    {
        monsterclone = null;
        switch (name)
        {
            case "Shooter":
                monsterclone = ObjectPool.instance.getPoolObject("Shooter", 1);
                monsterclone.transform.localScale = new Vector3(0.3977921f * wavenow.monster[number].size, 0.3977921f * wavenow.monster[number].size, 1);
                break;
            case "Shooterrun":
                monsterclone = ObjectPool.instance.getPoolObject("Shooterrun", 4);
                monsterclone.transform.localScale = new Vector3(1.15f * wavenow.monster[number].size, 1.15f * wavenow.monster[number].size, 1);
                break;
            case "Boomber":
                monsterclone = ObjectPool.instance.getPoolObject("Bomber", 5);
                monsterclone.transform.localScale = new Vector3(1.15f * wavenow.monster[number].size, 1.15f * wavenow.monster[number].size, 1);
                break;
            case "Speeder":
                monsterclone = ObjectPool.instance.getPoolObject("Speeder", 6);
                monsterclone.transform.localScale = new Vector3(0.95f * wavenow.monster[number].size, 0.95f * wavenow.monster[number].size, 1);
                break;
            case "Tanker":
                monsterclone = ObjectPool.instance.getPoolObject("Tanker", 7);
                monsterclone.transform.localScale = new Vector3(2f * wavenow.monster[number].size, 2f * wavenow.monster[number].size, 1);
                break;
            case "Flyhight":
                monsterclone = ObjectPool.instance.getPoolObject("Flyhight", 8);
                monsterclone.transform.localScale = new Vector3(1.35f * wavenow.monster[number].size, 1.35f * wavenow.monster[number].size, 1);
                break;
            case "Flyswing":
                monsterclone = ObjectPool.instance.getPoolObject("Flyswing", 9);
                monsterclone.transform.localScale = new Vector3(1.35f * wavenow.monster[number].size, 1.35f * wavenow.monster[number].size, 1);
                break;

            case "Jumper":
                monsterclone = ObjectPool.instance.getPoolObject("Jumper", 10);
                monsterclone.transform.localScale = new Vector3(1.637688f * wavenow.monster[number].size, 1.637688f * wavenow.monster[number].size, 1);
                break;
            case "Shooter2":
                monsterclone = ObjectPool.instance.getPoolObject("Shooter2", 22);
                monsterclone.transform.localScale = new Vector3(0.22f * wavenow.monster[number].size, 0.22f * wavenow.monster[number].size, 1);
                break;
            case "Shooterrun2":
                monsterclone = ObjectPool.instance.getPoolObject("Shooterrun2", 23);
                monsterclone.transform.localScale = new Vector3(1.15f * wavenow.monster[number].size, 1.15f * wavenow.monster[number].size, 1);
                break;
            case "Boomber2":
                monsterclone = ObjectPool.instance.getPoolObject("Bomber2", 24);
                monsterclone.transform.localScale = new Vector3(1.15f * wavenow.monster[number].size, 1.15f * wavenow.monster[number].size, 1);
                break;
            case "Speeder2":
                monsterclone = ObjectPool.instance.getPoolObject("Speeder2", 25);
                monsterclone.transform.localScale = new Vector3(0.95f * wavenow.monster[number].size, 0.95f * wavenow.monster[number].size, 1);
                break;
            case "Tanker2":
                monsterclone = ObjectPool.instance.getPoolObject("Tanker2", 26);
                monsterclone.transform.localScale = new Vector3(2.3f * wavenow.monster[number].size, 2.3f * wavenow.monster[number].size, 1);
                break;
            case "Flyhight2":
                monsterclone = ObjectPool.instance.getPoolObject("Flyhight2", 27);
                monsterclone.transform.localScale = new Vector3(1.35f * wavenow.monster[number].size, 1.35f * wavenow.monster[number].size, 1);
                break;
            case "Flyswing2":
                monsterclone = ObjectPool.instance.getPoolObject("Flyswing2", 28);
                monsterclone.transform.localScale = new Vector3(1.35f * wavenow.monster[number].size, 1.35f * wavenow.monster[number].size, 1);
                break;
            case "Jumper2":
                monsterclone = ObjectPool.instance.getPoolObject("Jumper2", 29);
                monsterclone.transform.localScale = new Vector3(1.14f * wavenow.monster[number].size, 1.14f * wavenow.monster[number].size, 1);
                break;
            case "Shooter3":
                monsterclone = ObjectPool.instance.getPoolObject("Shooter3", 30);
                monsterclone.transform.localScale = new Vector3(0.22f * wavenow.monster[number].size, 0.22f * wavenow.monster[number].size, 1);
                break;
            case "Shooterrun3":
                monsterclone = ObjectPool.instance.getPoolObject("Shooterrun3", 31);
                monsterclone.transform.localScale = new Vector3(1.15f * wavenow.monster[number].size, 1.15f * wavenow.monster[number].size, 1);
                break;
            case "Boomber3":
                monsterclone = ObjectPool.instance.getPoolObject("Bomber3", 32);
                monsterclone.transform.localScale = new Vector3(1.15f * wavenow.monster[number].size, 1.15f * wavenow.monster[number].size, 1);
                break;
            case "Speeder3":
                monsterclone = ObjectPool.instance.getPoolObject("Speeder3", 33);
                monsterclone.transform.localScale = new Vector3(0.95f * wavenow.monster[number].size, 0.95f * wavenow.monster[number].size, 1);
                break;
            case "Tanker3":
                monsterclone = ObjectPool.instance.getPoolObject("Tanker3", 34);
                monsterclone.transform.localScale = new Vector3(2.3f * wavenow.monster[number].size, 2.3f * wavenow.monster[number].size, 1);
                break;
            case "Flyhight3":
                monsterclone = ObjectPool.instance.getPoolObject("Flyhight3", 35);
                monsterclone.transform.localScale = new Vector3(1.35f * wavenow.monster[number].size, 1.35f * wavenow.monster[number].size, 1);
                break;
            case "Flyswing3":
                monsterclone = ObjectPool.instance.getPoolObject("Flyswing3", 36);
                monsterclone.transform.localScale = new Vector3(1.35f * wavenow.monster[number].size, 1.35f * wavenow.monster[number].size, 1);
                break;
            case "Jumper3":
                monsterclone = ObjectPool.instance.getPoolObject("Jumper3", 37);
                monsterclone.transform.localScale = new Vector3(1.14f * wavenow.monster[number].size, 1.14f * wavenow.monster[number].size, 1);
                break;
            case "Trap":
                monsterclone = ObjectPool.instance.getPoolObject("Landmine", 16);
                monsterclone.transform.localScale = new Vector3(wavenow.monster[number].size, wavenow.monster[number].size, 1);
                // Trap, Hostage, Bubble, Heart and Treasure each subtract one here, cancelling the
                // count that waitwave adds after this call, so the kill wait does not hold for
                // them.
                countmonsterwave--;
                break;
            case "Hostage":
                monsterclone = ObjectPool.instance.getPoolObject("Hostage", 20);
                monsterclone.transform.localScale = new Vector3(0.78f * wavenow.monster[number].size, 0.78f * wavenow.monster[number].size, 1);
                countmonsterwave--;
                break;
            case "Bubble":
                monsterclone = ObjectPool.instance.getPoolObject("Bubble", 21);
                monsterclone.transform.localScale = new Vector3(wavenow.monster[number].size, wavenow.monster[number].size, 1);
                // A bubble that bursts on the vehicle counts no kill, so it never needs one.
                countmonsterwave--;
                break;
            case "Heart":
                monsterclone = ObjectPool.instance.getPoolObject("Heart", 13);

                // Heart is read as a ScriptItem rather than a Scriptmon, and the step below skips
                // it, so no level, scale or position is set for it here.
                itemscript = monsterclone.GetComponent<ScriptItem>();
                countmonsterwave--;
                break;
            case "Tower":
                monsterclone = ObjectPool.instance.getPoolObject("Tower", 19);
                monsterclone.transform.localScale = new Vector3(0.38f * wavenow.monster[number].size, 0.38f * wavenow.monster[number].size, 1);
                break;
            case "Tower2":
                monsterclone = ObjectPool.instance.getPoolObject("Tower2", 38);
                monsterclone.transform.localScale = new Vector3(0.38f * wavenow.monster[number].size, 0.38f * wavenow.monster[number].size, 1);
                break;
            case "Tower3":
                monsterclone = ObjectPool.instance.getPoolObject("Tower3", 39);
                monsterclone.transform.localScale = new Vector3(0.38f * wavenow.monster[number].size, 0.38f * wavenow.monster[number].size, 1);
                break;
            case "Tower4":
                monsterclone = ObjectPool.instance.getPoolObject("Tower4", 40);
                monsterclone.transform.localScale = new Vector3(0.38f * wavenow.monster[number].size, 0.38f * wavenow.monster[number].size, 1);
                break;
            case "Treasure":
                monsterclone = ObjectPool.instance.getPoolObject("Box", 17);
                monsterclone.transform.localScale = new Vector3(0.54f * wavenow.monster[number].size, 0.54f * wavenow.monster[number].size, 1);
                countmonsterwave--;
                break;
        }
        // Every other type is given the entry's level and moved to its backend position before
        // activation.
        if (name != "Heart")
        {
            monsterscript = monsterclone.GetComponent<Scriptmon>();
            monsterclone.transform.position = monsterscript.backend.transform.position;
            monsterscript.Level = wavenow.monster[number].level;
        }
        monsterclone.SetActive(true);
    }

    /// <summary>
    /// Spawns one boss-wave summon by name, using the same names, pool keys and scales as
    /// checkmonster for the three monster tiers plus Bubble, with no traps, towers, treasures or
    /// items. Every summon goes through Scriptmon for level and position.
    /// </summary>
    public void checksummon(string name, int number, Bosswave wavenow)
    {
        switch (name)
        {
            case "Shooter":
                monsterclone = ObjectPool.instance.getPoolObject("Shooter", 1);
                monsterclone.transform.localScale = new Vector3(0.3977921f * wavenow.monster[number].size, 0.3977921f * wavenow.monster[number].size, 1);
                break;
            case "Shooterrun":
                monsterclone = ObjectPool.instance.getPoolObject("Shooterrun", 4);
                monsterclone.transform.localScale = new Vector3(1.15f * wavenow.monster[number].size, 1.15f * wavenow.monster[number].size, 1);
                break;
            case "Boomber":
                monsterclone = ObjectPool.instance.getPoolObject("Bomber", 5);
                monsterclone.transform.localScale = new Vector3(1.15f * wavenow.monster[number].size, 1.15f * wavenow.monster[number].size, 1);
                break;
            case "Speeder":
                monsterclone = ObjectPool.instance.getPoolObject("Speeder", 6);
                monsterclone.transform.localScale = new Vector3(0.95f * wavenow.monster[number].size, 0.95f * wavenow.monster[number].size, 1);
                break;
            case "Tanker":
                monsterclone = ObjectPool.instance.getPoolObject("Tanker", 7);
                monsterclone.transform.localScale = new Vector3(2f * wavenow.monster[number].size, 2f * wavenow.monster[number].size, 1);
                break;
            case "Flyhight":
                monsterclone = ObjectPool.instance.getPoolObject("Flyhight", 8);
                monsterclone.transform.localScale = new Vector3(1.35f * wavenow.monster[number].size, 1.35f * wavenow.monster[number].size, 1);
                break;
            case "Flyswing":
                monsterclone = ObjectPool.instance.getPoolObject("Flyswing", 9);
                monsterclone.transform.localScale = new Vector3(1.35f * wavenow.monster[number].size, 1.35f * wavenow.monster[number].size, 1);
                break;

            case "Jumper":
                monsterclone = ObjectPool.instance.getPoolObject("Jumper", 10);
                monsterclone.transform.localScale = new Vector3(1.637688f * wavenow.monster[number].size, 1.637688f * wavenow.monster[number].size, 1);
                break;
            case "Shooter2":
                monsterclone = ObjectPool.instance.getPoolObject("Shooter2", 22);
                monsterclone.transform.localScale = new Vector3(0.22f * wavenow.monster[number].size, 0.22f * wavenow.monster[number].size, 1);
                break;
            case "Shooterrun2":
                monsterclone = ObjectPool.instance.getPoolObject("Shooterrun2", 23);
                monsterclone.transform.localScale = new Vector3(1.15f * wavenow.monster[number].size, 1.15f * wavenow.monster[number].size, 1);
                break;
            case "Boomber2":
                monsterclone = ObjectPool.instance.getPoolObject("Bomber2", 24);
                monsterclone.transform.localScale = new Vector3(1.15f * wavenow.monster[number].size, 1.15f * wavenow.monster[number].size, 1);
                break;
            case "Speeder2":
                monsterclone = ObjectPool.instance.getPoolObject("Speeder2", 25);
                monsterclone.transform.localScale = new Vector3(0.95f * wavenow.monster[number].size, 0.95f * wavenow.monster[number].size, 1);
                break;
            case "Tanker2":
                monsterclone = ObjectPool.instance.getPoolObject("Tanker2", 26);
                monsterclone.transform.localScale = new Vector3(2.3f * wavenow.monster[number].size, 2.3f * wavenow.monster[number].size, 1);
                break;
            case "Flyhight2":
                monsterclone = ObjectPool.instance.getPoolObject("Flyhight2", 27);
                monsterclone.transform.localScale = new Vector3(1.35f * wavenow.monster[number].size, 1.35f * wavenow.monster[number].size, 1);
                break;
            case "Flyswing2":
                monsterclone = ObjectPool.instance.getPoolObject("Flyswing2", 28);
                monsterclone.transform.localScale = new Vector3(1.35f * wavenow.monster[number].size, 1.35f * wavenow.monster[number].size, 1);
                break;
            case "Jumper2":
                monsterclone = ObjectPool.instance.getPoolObject("Jumper2", 29);
                monsterclone.transform.localScale = new Vector3(1.14f * wavenow.monster[number].size, 1.14f * wavenow.monster[number].size, 1);
                break;
            case "Shooter3":
                monsterclone = ObjectPool.instance.getPoolObject("Shooter3", 30);
                monsterclone.transform.localScale = new Vector3(0.22f * wavenow.monster[number].size, 0.22f * wavenow.monster[number].size, 1);
                break;
            case "Shooterrun3":
                monsterclone = ObjectPool.instance.getPoolObject("Shooterrun3", 31);
                monsterclone.transform.localScale = new Vector3(1.15f * wavenow.monster[number].size, 1.15f * wavenow.monster[number].size, 1);
                break;
            case "Boomber3":
                monsterclone = ObjectPool.instance.getPoolObject("Bomber3", 32);
                monsterclone.transform.localScale = new Vector3(1.15f * wavenow.monster[number].size, 1.15f * wavenow.monster[number].size, 1);
                break;
            case "Speeder3":
                monsterclone = ObjectPool.instance.getPoolObject("Speeder3", 33);
                monsterclone.transform.localScale = new Vector3(0.95f * wavenow.monster[number].size, 0.95f * wavenow.monster[number].size, 1);
                break;
            case "Tanker3":
                monsterclone = ObjectPool.instance.getPoolObject("Tanker3", 34);
                monsterclone.transform.localScale = new Vector3(2.3f * wavenow.monster[number].size, 2.3f * wavenow.monster[number].size, 1);
                break;
            case "Flyhight3":
                monsterclone = ObjectPool.instance.getPoolObject("Flyhight3", 35);
                monsterclone.transform.localScale = new Vector3(1.35f * wavenow.monster[number].size, 1.35f * wavenow.monster[number].size, 1);
                break;
            case "Flyswing3":
                monsterclone = ObjectPool.instance.getPoolObject("Flyswing3", 36);
                monsterclone.transform.localScale = new Vector3(1.35f * wavenow.monster[number].size, 1.35f * wavenow.monster[number].size, 1);
                break;
            case "Jumper3":
                monsterclone = ObjectPool.instance.getPoolObject("Jumper3", 37);
                monsterclone.transform.localScale = new Vector3(1.14f * wavenow.monster[number].size, 1.14f * wavenow.monster[number].size, 1);
                break;
            case "Bubble":
                monsterclone = ObjectPool.instance.getPoolObject("Bubble", 21);
                monsterclone.transform.localScale = new Vector3(wavenow.monster[number].size, wavenow.monster[number].size, 1);
                // Cancels the count that waitwave adds after this call, so a bubble never holds up
                // the wait between summon rounds.
                countmonsterwave--;
                break;

        }

        monsterscript = monsterclone.GetComponent<Scriptmon>();
        monsterscript.Level = wavenow.monster[number].level;
        monsterclone.transform.position = monsterscript.backend.transform.position;
        monsterclone.SetActive(true);
    }

}
