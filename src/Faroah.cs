/*
 * An enemy that walks toward x = 0, turns back once it is below x = 0.3, and then moves right
 * playing its attack animation. Past x = 14 it counts as a kill and deactivates. The retreat flag
 * is reset on each enable and picks between the two phases. An enemy that is already at x <= 0
 * without retreating damages the target and flags a crash.
 */
using UnityEngine;

public class Faroah : Scriptmon
{
    private bool retreat = false;

    private void OnEnable()
    {

        if (mats.Length > 0)
        {
            skeletonAnimation.Skeleton.r = 1;
            skeletonAnimation.Skeleton.g = 1;
            skeletonAnimation.Skeleton.b = 1;
        }
        else
        {
            GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
        if (Size < 0.1f)
        {
            Size = 1;
        }

        startspeed = speed;
        Burn = false;
        Burntime = 0;
        Frost = false;
        Frosttime = 0;
        Drop = false;
        retreat = false;

        gameObject.GetComponent<CircleCollider2D>().enabled = true;
        busy = false;
        isAtk = false;
        Dead = false;

        heathbar.transform.localScale = heathbarmax.transform.localScale;

        // Each stat is its base plus offer growth times Level; BaseMHP 100, offer.hp 10 and Level
        // 3 give 130.
        MHP = BaseMHP + offer.hp * Level;
        HP = BaseMHP + offer.hp * Level;
        Atk = BaseAtk + offer.atk * Level;
        Def = BaseDef + offer.def * Level;
        speed = BaseSpeed + offer.speed * Level;
    }

    // Update is called once per frame
    private void Update()
    {
        Checkburn();
        Checkfrost();

        if (isAtk)
        {
            isAtk = false;
            Hit();
        }

        if (HP <= 0)
        {
            Removemon();
        }
        else if (transform.position.x > 0 && retreat == false)
        {
            walk();

            // Any x below 0.3 after this frame's step starts the retreat, even if the step crossed
            // 0. The damaging branch below therefore runs only when a non-retreating enemy already
            // starts the frame at x <= 0.
            if (transform.position.x < 0.3f)
            {
                retreat = true;
            }
        }
        else if (retreat == true)
        {
            atk();

            if (transform.position.x > 14f)
            {
                MonsterShotManager.GetComponent<MonManeger>().countkill++;
                gameObject.SetActive(false);
            }
        }
        else
        {
            // Zero HP sends the next Update into the Removemon branch.
            HP = 0;
            SendDam.GetComponent<HPManager>().DamageIncome(Atk * 2);
            BG.GetComponent<BgMove>().crash = true;
            heathbar.transform.localScale = new Vector3(0, heathbar.transform.localScale.y, heathbar.transform.localScale.z);
        }
        
    }

    public void atk()
    {
        // No rightward movement happens while Bg.crash2 is set, but the attack animation still
        // plays.
        if (!Bg.crash2)
        {
            transform.Translate(Vector3.right * Time.deltaTime * speed);
        }

        check("Attack", true);
    }
}
