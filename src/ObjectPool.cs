/*
 * Pre-instantiates inactive copies of 41 prefabs under this object and hands them out by name,
 * using one round-robin cursor per pool. The static instance accessor finds the scene's component
 * on first use and fills every pool through createPool, which also registers each list in
 * ObjectPools under a string key. Callers such as MonsterBullet ask getPoolObject for an inactive
 * object, set it up and activate it themselves; an object returns to its pool only by being
 * deactivated again, as MonsterShot does. A pool grows when its cursor lands on an active object.
 * Index i in amount, prefabObj and cnt always refers to the same pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    public GameplayStart startgame;
    /// <summary>
    /// Parent for the "Text" pool's items, both at creation and when that pool grows, in place of
    /// this object.
    /// </summary>
    public GameObject TextpoolsObject;
    /// <summary>
    /// Per-pool item count. createPool reads indices 0 to 40, so the array needs at least 41
    /// entries; getPoolObject raises an entry by one each time it adds an item, which keeps it
    /// equal to that pool's list length, and uses it as the cursor's wrap limit.
    /// </summary>
    public int[] amount;
    private static ObjectPool _instance;
    /// <summary>
    /// Template for each pool index. createPool and getPoolObject both clone prefabObj[index], so
    /// each slot must hold the prefab that matches the key registered for that index.
    /// </summary>
    public GameObject[] prefabObj = new GameObject[41];
    public bool isAllowGlow = true;
    /// <summary>
    /// One cursor per pool, starting at 0; getPoolObject advances it before reading, so the first
    /// call examines slot 1 and slot 0 comes last in each round.
    /// </summary>
    private int[] cnt = new int[41];

    /// <summary>
    /// The values are the same List objects as the fields below, so items inserted through the
    /// dictionary also appear in the field. Keys can differ from field names: "Shooterrun" maps to
    /// Anubispools, "Flyhight" to FlyMonster, "Flyswing" to FlyMonster2 and "Tower" to Towerpools.
    /// </summary>
    public Dictionary<string, List<GameObject>> ObjectPools = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// createPool fills these lists in declaration order from the prefab at the same position,
    /// running from pools at index 0 to Tower4 at index 40.
    /// </summary>
    public List<GameObject> pools = new List<GameObject>();
    public List<GameObject> monpools = new List<GameObject>();
    public List<GameObject> monsterbullets = new List<GameObject>();
    public List<GameObject> EffectPoolList = new List<GameObject>();
    public List<GameObject> Anubispools = new List<GameObject>();
    public List<GameObject> Bomber = new List<GameObject>();
    public List<GameObject> Speeder = new List<GameObject>();
    public List<GameObject> Tanker = new List<GameObject>();
    public List<GameObject> FlyMonster = new List<GameObject>();
    public List<GameObject> FlyMonster2 = new List<GameObject>();
    public List<GameObject> Jumper = new List<GameObject>();
    public List<GameObject> Gold = new List<GameObject>();
    public List<GameObject> Diamond = new List<GameObject>();
    public List<GameObject> Heart = new List<GameObject>();
    public List<GameObject> Frost = new List<GameObject>();
    public List<GameObject> Burn = new List<GameObject>();
    public List<GameObject> Landmine = new List<GameObject>();
    public List<GameObject> Box = new List<GameObject>();
    public List<GameObject> Textpools = new List<GameObject>();
    public List<GameObject> Towerpools = new List<GameObject>();
    public List<GameObject> Hostagepools = new List<GameObject>();
    public List<GameObject> Bubblepools = new List<GameObject>();
    public List<GameObject> shooter2 = new List<GameObject>();
    public List<GameObject> shooterrun2 = new List<GameObject>();
    public List<GameObject> bomber2 = new List<GameObject>();
    public List<GameObject> speeder2 = new List<GameObject>();
    public List<GameObject> tanker2 = new List<GameObject>();
    public List<GameObject> flyhight2 = new List<GameObject>();
    public List<GameObject> flyswing2 = new List<GameObject>();
    public List<GameObject> jumper2 = new List<GameObject>();
    public List<GameObject> shooter3 = new List<GameObject>();
    public List<GameObject> shooterrun3 = new List<GameObject>();
    public List<GameObject> bomber3 = new List<GameObject>();
    public List<GameObject> speeder3 = new List<GameObject>();
    public List<GameObject> tanker3 = new List<GameObject>();
    public List<GameObject> flyhight3 = new List<GameObject>();
    public List<GameObject> flyswing3 = new List<GameObject>();

    public List<GameObject> jumper3 = new List<GameObject>();

    public List<GameObject> Tower2 = new List<GameObject>();
    public List<GameObject> Tower3 = new List<GameObject>();
    public List<GameObject> Tower4 = new List<GameObject>();

    /// <summary>
    /// The first caller pays for instantiating every pool. An ObjectPool must exist in the scene,
    /// or the createPool call dereferences null. Unity's == treats a destroyed component as null,
    /// so once the cached one is destroyed, the next access looks up and fills another.
    /// </summary>
    public static ObjectPool instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ObjectPool>();
                _instance.createPool();
            }

            return _instance;
        }

    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// For each index from 0 to 40, clones prefabObj[i] amount[i] times, deactivates each clone,
    /// appends it to the matching list, and finally registers every list by name. A zero amount
    /// leaves the list empty but still registered. Dictionary.Add rejects an existing key, so a
    /// second run on the same component throws at the first Add, after its clones have already been
    /// appended.
    /// </summary>
    public void createPool()
    {
        GameObject temp;

        for (int i = 0; i < amount[0]; i++)
        {
            temp = Instantiate(prefabObj[0]);
            // Passing false keeps the prefab's local position, rotation and scale relative to this
            // object instead of its world values.
            temp.transform.SetParent(this.transform, false);
            // An inactive object reads false for activeInHierarchy, which getPoolObject takes to
            // mean the slot is free.
            temp.SetActive(false);
            pools.Add(temp);
        }
        for (int i = 0; i < amount[1]; i++)
        {
            temp = Instantiate(prefabObj[1]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            monpools.Add(temp);
        }
        for (int i = 0; i < amount[2]; i++)
        {
            temp = Instantiate(prefabObj[2]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            monsterbullets.Add(temp);
        }
        for (int i = 0; i < amount[3]; i++)
        {
            temp = Instantiate(prefabObj[3]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            EffectPoolList.Add(temp);
        }
        for (int i = 0; i < amount[4]; i++)
        {
            temp = Instantiate(prefabObj[4]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            Anubispools.Add(temp);
        }
        for (int i = 0; i < amount[5]; i++)
        {
            temp = Instantiate(prefabObj[5]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            Bomber.Add(temp);
        }
        for (int i = 0; i < amount[6]; i++)
        {
            temp = Instantiate(prefabObj[6]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            Speeder.Add(temp);
        }
        for (int i = 0; i < amount[7]; i++)
        {
            temp = Instantiate(prefabObj[7]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            Tanker.Add(temp);
        }
        for (int i = 0; i < amount[8]; i++)
        {
            temp = Instantiate(prefabObj[8]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            FlyMonster.Add(temp);
        }
        for (int i = 0; i < amount[9]; i++)
        {
            temp = Instantiate(prefabObj[9]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            FlyMonster2.Add(temp);
        }
        for (int i = 0; i < amount[10]; i++)
        {
            temp = Instantiate(prefabObj[10]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            Jumper.Add(temp);
        }
        for (int i = 0; i < amount[11]; i++)
        {
            temp = Instantiate(prefabObj[11]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            Gold.Add(temp);
        }
        for (int i = 0; i < amount[12]; i++)
        {
            temp = Instantiate(prefabObj[12]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            Diamond.Add(temp);
        }
        for (int i = 0; i < amount[13]; i++)
        {
            temp = Instantiate(prefabObj[13]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            Heart.Add(temp);
        }
        for (int i = 0; i < amount[14]; i++)
        {
            temp = Instantiate(prefabObj[14]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            Frost.Add(temp);
        }
        for (int i = 0; i < amount[15]; i++)
        {
            temp = Instantiate(prefabObj[15]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            Burn.Add(temp);
        }
        for (int i = 0; i < amount[16]; i++)
        {
            temp = Instantiate(prefabObj[16]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            Landmine.Add(temp);
        }
        for (int i = 0; i < amount[17]; i++)
        {
            temp = Instantiate(prefabObj[17]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            Box.Add(temp);
        }
        for (int i = 0; i < amount[18]; i++)
        {
            temp = Instantiate(prefabObj[18]);
            // Text items go under TextpoolsObject instead, so that field must be assigned whenever
            // amount[18] is above zero.
            temp.transform.SetParent(this.TextpoolsObject.transform, false);
            temp.SetActive(false);
            Textpools.Add(temp);
        }
        //tower
        for (int i = 0; i < amount[19]; i++)
        {
            temp = Instantiate(prefabObj[19]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            Towerpools.Add(temp);
        }
        //Hostage
        for (int i = 0; i < amount[20]; i++)
        {
            temp = Instantiate(prefabObj[20]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            Hostagepools.Add(temp);
        }
        //Bubble
        for (int i = 0; i < amount[21]; i++)
        {
            temp = Instantiate(prefabObj[21]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            Bubblepools.Add(temp);
        }

        for (int i = 0; i < amount[22]; i++)
        {
            temp = Instantiate(prefabObj[22]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            shooter2.Add(temp);
        }
        for (int i = 0; i < amount[23]; i++)
        {
            temp = Instantiate(prefabObj[23]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            shooterrun2.Add(temp);
        }
        for (int i = 0; i < amount[24]; i++)
        {
            temp = Instantiate(prefabObj[24]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            bomber2.Add(temp);
        }
        for (int i = 0; i < amount[25]; i++)
        {
            temp = Instantiate(prefabObj[25]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            speeder2.Add(temp);
        }
        for (int i = 0; i < amount[26]; i++)
        {
            temp = Instantiate(prefabObj[26]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            tanker2.Add(temp);
        }
        for (int i = 0; i < amount[27]; i++)
        {
            temp = Instantiate(prefabObj[27]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            flyhight2.Add(temp);
        }
        for (int i = 0; i < amount[28]; i++)
        {
            temp = Instantiate(prefabObj[28]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            flyswing2.Add(temp);
        }
        for (int i = 0; i < amount[29]; i++)
        {
            temp = Instantiate(prefabObj[29]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            jumper2.Add(temp);
        }

        for (int i = 0; i < amount[30]; i++)
        {
            temp = Instantiate(prefabObj[30]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            shooter3.Add(temp);
        }
        for (int i = 0; i < amount[31]; i++)
        {
            temp = Instantiate(prefabObj[31]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            shooterrun3.Add(temp);
        }
        for (int i = 0; i < amount[32]; i++)
        {
            temp = Instantiate(prefabObj[32]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            bomber3.Add(temp);
        }
        for (int i = 0; i < amount[33]; i++)
        {
            temp = Instantiate(prefabObj[33]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            speeder3.Add(temp);
        }
        for (int i = 0; i < amount[34]; i++)
        {
            temp = Instantiate(prefabObj[34]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            tanker3.Add(temp);
        }
        for (int i = 0; i < amount[35]; i++)
        {
            temp = Instantiate(prefabObj[35]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            flyhight3.Add(temp);
        }
        for (int i = 0; i < amount[36]; i++)
        {
            temp = Instantiate(prefabObj[36]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            flyswing3.Add(temp);
        }
        for (int i = 0; i < amount[37]; i++)
        {
            temp = Instantiate(prefabObj[37]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            jumper3.Add(temp);
        }

        //tower
        for (int i = 0; i < amount[38]; i++)
        {
            temp = Instantiate(prefabObj[38]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            Tower2.Add(temp);
        }
        for (int i = 0; i < amount[39]; i++)
        {
            temp = Instantiate(prefabObj[39]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            Tower3.Add(temp);
        }
        for (int i = 0; i < amount[40]; i++)
        {
            temp = Instantiate(prefabObj[40]);
            temp.transform.SetParent(this.transform, false);
            temp.SetActive(false);
            Tower4.Add(temp);
        }

        // These keys are what callers pass to getPoolObject, together with the index of the same
        // list in the loops above, e.g. "MonsterBullet" with 2, "Text" with 18 and "Tower4" with
        // 40.
        ObjectPools.Add("Bullet", pools);
        ObjectPools.Add("Shooter", monpools);
        ObjectPools.Add("MonsterBullet", monsterbullets);
        ObjectPools.Add("Effect", EffectPoolList);
        ObjectPools.Add("Shooterrun", Anubispools);
        ObjectPools.Add("Bomber", Bomber);
        ObjectPools.Add("Speeder", Speeder);
        ObjectPools.Add("Tanker", Tanker);
        ObjectPools.Add("Flyhight", FlyMonster);
        ObjectPools.Add("Flyswing", FlyMonster2);
        ObjectPools.Add("Jumper", Jumper);
        ObjectPools.Add("Gold", Gold);
        ObjectPools.Add("Diamond", Diamond);
        ObjectPools.Add("Heart", Heart);
        ObjectPools.Add("Frost", Frost);
        ObjectPools.Add("Burn", Burn);
        ObjectPools.Add("Landmine", Landmine);
        ObjectPools.Add("Box", Box);
        ObjectPools.Add("Text", Textpools);
        ObjectPools.Add("Tower", Towerpools);
        ObjectPools.Add("Hostage", Hostagepools);
        ObjectPools.Add("Bubble", Bubblepools);
        ObjectPools.Add("Shooter2", shooter2);
        ObjectPools.Add("Shooterrun2", shooterrun2);
        ObjectPools.Add("Bomber2", bomber2);
        ObjectPools.Add("Speeder2", speeder2);
        ObjectPools.Add("Tanker2", tanker2);
        ObjectPools.Add("Flyhight2", flyhight2);
        ObjectPools.Add("Flyswing2", flyswing2);
        ObjectPools.Add("Jumper2", jumper2);
        ObjectPools.Add("Shooter3", shooter3);
        ObjectPools.Add("Shooterrun3", shooterrun3);
        ObjectPools.Add("Bomber3", bomber3);
        ObjectPools.Add("Speeder3", speeder3);
        ObjectPools.Add("Tanker3", tanker3);
        ObjectPools.Add("Flyhight3", flyhight3);
        ObjectPools.Add("Flyswing3", flyswing3);
        ObjectPools.Add("Jumper3", jumper3);
        ObjectPools.Add("Tower2", Tower2);
        ObjectPools.Add("Tower3", Tower3);
        ObjectPools.Add("Tower4", Tower4);
    }
    
    /// <summary>
    /// Returns an object from pool poolName without activating it; the caller configures it and
    /// calls SetActive(true). Only the slot under the cursor is examined, so if that slot is
    /// active, a new item is made even when other items are free. An unknown name throws
    /// KeyNotFoundException from the dictionary indexer.
    /// </summary>
    public GameObject getPoolObject(string poolName, int index)
    {
        // The cursor moves before the check.
        cnt[index]++;
        // With amount 3, the cursor reads slots 1, 2, 0, 1 and so on; the reset keeps the read
        // index below the list length, because amount matches Count.
        if (cnt[index] >= amount[index])
        {
            cnt[index] = 0;
        }
        // activeInHierarchy is also false when the item is enabled but its parent is inactive. The
        // Count check covers a pool created with amount 0: cnt goes from 0 to 1, 1 >= 0 resets it
        // to 0, and the empty list falls to the else branch, which inserts at 0, sets amount to 1
        // and cnt to 1; the next call wraps 2 to 0 and reads that item.
        if (ObjectPools[poolName].Count > 0 && !ObjectPools[poolName][cnt[index]].activeInHierarchy)
        {
            return ObjectPools[poolName][cnt[index]];
        }
        else
        {
            // New instances are deactivated like the pooled ones, so the caller sets them up first.
            GameObject temp = Instantiate(prefabObj[index]);
            temp.SetActive(false);
            // Uses the same parent as createPool, so a grown Text item sits with the others.
            if (poolName == "Text")
                temp.transform.SetParent(this.TextpoolsObject.transform, false);
            else
                temp.transform.SetParent(this.transform, false);
            // Worked case: the list is [A,B,C], amount is 3 and cnt was 0, so the read is at 1; B
            // is active, so N is inserted at 1, giving [A,N,B,C]. Amount becomes 4 and cnt becomes
            // 2, still at B. The next calls read 3 (C), wrap to 0 (A), then reach 1 (N).
            ObjectPools[poolName].Insert(cnt[index], temp);
            // Keeps amount equal to the list's Count, which the wrap check on later calls relies
            // on.
            amount[index]++;
            // The new item goes in just before the busy slot, and the cursor follows that slot.
            // The next call moves on to the slot after it, and the new item comes round last.
            cnt[index]++;
            return temp;
        }
    }

}
