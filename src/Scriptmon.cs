using UnityEngine;
using System.Collections;
using Spine.Unity;

/// <summary>
/// Base of every monster: stats, walking and attacking, taking hits, burn and frost, and removal
/// with its kill count and drop. Each monster's own script decides when to call which.
/// </summary>
public class Scriptmon : MonoBehaviour
{
    /// <summary>
    /// A monster with materials is drawn by Spine; one without uses its SpriteRenderer and Animator.
    /// </summary>
    public Material[] mats = new Material[0];
    public SkeletonAnimation skeletonAnimation;
    public Renderer planeRenderer;
    public Manager.Monster_Model Model;
    /// <summary>
    /// The spawn point; spawns are placed at its position.
    /// </summary>
    public GameObject backend;
    public GameObject heathbar, heathbarmax;
    public GameObject SendDam, BG, MonsterShotManager;
    public BgMove Bg;

    public float speed, startspeed;
    public float HP, MHP, Atk, Def;
    /// <summary>
    /// Damage and Pierce are handed over by whatever hits the monster, then Hit applies them.
    /// </summary>
    public float Damage, Pierce;
    public int Level;
    public float Size;
    public float BaseHP, BaseMHP, BaseAtk, BaseDef, BaseSpeed;
    public Monsterstatus offer;
    public bool Burn;
    public float Burntime;
    public bool Frost;
    public float Frosttime;
    public bool Drop, busy, isAtk, Dead;

    public void walk()
    {
        if (!Bg.crash2)
        {
            transform.Translate(Vector3.left * Time.deltaTime * (speed + 1.0f));
        }
        else
        {
            transform.Translate(Vector3.left * Time.deltaTime * speed);
        }
        check("Walk", true);
    }

    /// <summary>
    /// Keeps moving in and attacks once a second: a shooter fires its MonsterBullet, others hit
    /// the active hero directly.
    /// </summary>
    public void atk()
    {
        transform.Translate(Vector3.left * Time.deltaTime * speed);
        check("Attack", true);
        if (!busy)
        {
            busy = true;
            MonsterBullet shot = GetComponent<MonsterBullet>();
            if (shot != null)
            {
                shot.DamageIn = Atk;
                shot.Atk = true;
            }
            else
            {
                SendDam.GetComponent<HPManager>().DamageIncome(Atk);
            }
            StartCoroutine(waitatk());
        }
    }

    IEnumerator waitatk()
    {
        yield return new WaitForSeconds(1f);
        busy = false;
    }

    public void check(string name, bool loop)
    {
        if (mats.Length > 0)
        {
            skeletonAnimation.AnimationName = name;
            skeletonAnimation.loop = loop;
        }
        else
        {
            GetComponent<Animator>().Play(name);
        }
    }

    /// <summary>
    /// Defence is lowered by Pierce but never below 0, and every hit takes at least 1 HP.
    /// </summary>
    public void Hit()
    {
        float hurt = Damage - Mathf.Max(Def - Pierce, 0f);
        if (hurt < 1f)
        {
            hurt = 1f;
        }
        HP -= hurt;
        GameObject text = ObjectPool.instance.getPoolObject("Text", 18);
        text.transform.position = transform.position;
        text.GetComponent<ShowDamage>().Damageincome = (int)hurt;
        text.SetActive(true);
        heathbar.transform.localScale = new Vector3(heathbarmax.transform.localScale.x * Mathf.Max(HP / MHP, 0f), heathbar.transform.localScale.y, heathbar.transform.localScale.z);
        if (HP <= 0)
        {
            Removemon();
        }
    }

    public void BurnSet()
    {
        Burn = true;
        Burntime = 3f;
        Tint(new Color(1f, 0.4f, 0.4f, 1f));
    }

    /// <summary>
    /// A burning monster loses the burning hit's Damage every second; a Burntime set to 0 ends it.
    /// </summary>
    public void Checkburn()
    {
        if (Burn)
        {
            Burntime -= Time.deltaTime;
            if (Burntime <= 0)
            {
                Burn = false;
                Burntime = 0;
                Tint(Color.white);
            }
            else
            {
                HP -= Damage * Time.deltaTime;
            }
        }
    }

    public void FrostSet()
    {
        if (!Frost)
        {
            startspeed = speed;
            speed = speed / 2f;
        }
        Frost = true;
        Frosttime = 3f;
        Tint(new Color(0.5f, 0.7f, 1f, 1f));
    }

    /// <summary>
    /// Frost halves the speed until Frosttime runs out or is set to 0, then restores it.
    /// </summary>
    public void Checkfrost()
    {
        if (Frost)
        {
            Frosttime -= Time.deltaTime;
            if (Frosttime <= 0)
            {
                Frost = false;
                Frosttime = 0;
                speed = startspeed;
                Tint(Color.white);
            }
        }
    }

    void Tint(Color color)
    {
        if (mats.Length > 0)
        {
            skeletonAnimation.Skeleton.r = color.r;
            skeletonAnimation.Skeleton.g = color.g;
            skeletonAnimation.Skeleton.b = color.b;
        }
        else
        {
            GetComponent<SpriteRenderer>().color = color;
        }
    }

    /// <summary>
    /// Runs once a life: counts the kill, drops gold (one time in ten a diamond too), ends the
    /// boss fight when it is a boss, and starts fever on every 20th kill.
    /// </summary>
    public void Removemon()
    {
        if (Dead)
        {
            return;
        }
        Dead = true;
        GetComponent<Collider2D>().enabled = false;
        MonsterShotManager.GetComponent<MonManeger>().countkill++;
        PlayerStatus status = SendDam.GetComponent<HPManager>().StatData;
        status.moncount++;
        if (!Drop)
        {
            Drop = true;
            Dropitem("Gold", 11);
            if (Random.Range(0, 10) == 0)
            {
                Dropitem("Diamond", 12);
            }
        }
        if (System.Array.IndexOf(MonsterShotManager.GetComponent<MonManeger>().Boss, gameObject) >= 0)
        {
            Bg.Bossfight = false;
        }
        if (status.moncount % 20 == 0)
        {
            Bg.onfever = true;
            GameObject text = ObjectPool.instance.getPoolObject("Text", 18);
            text.transform.position = transform.position;
            text.SetActive(true);
            text.GetComponent<ShowDamage>().Showtext();
        }
        gameObject.SetActive(false);
    }

    void Dropitem(string pool, int index)
    {
        GameObject item = ObjectPool.instance.getPoolObject(pool, index);
        item.transform.position = transform.position;
        item.SetActive(true);
    }
}
