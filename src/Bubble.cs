/*
 * A flying enemy that restarts at backend each time its pooled object is enabled. It gets fixed
 * stats from Level, turns to face carpos, and flies straight until it is within 2 units of carpos.
 * Update and OnTriggerStay2D share the Dead flag, so whichever ends the bubble first plays the
 * effect and deactivates it; after that the other path is skipped. Touching a Tank object deals
 * damage, stuns through Bulletcontrol and flags a crash on BG.
 */
using UnityEngine;

public class Bubble : Scriptmon
{

    public EffectManager Effect;
    public Transform carpos;
    public BulletManager Bulletcontrol;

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
        transform.position = backend.transform.position;

        startspeed = speed;
        Burn = false;
        Burntime = 0;
        Frost = false;
        Frosttime = 0;
        Drop = false;

        gameObject.GetComponent<CircleCollider2D>().enabled = true;
        busy = false;
        isAtk = false;
        Dead = false;

        heathbar.transform.localScale = heathbarmax.transform.localScale;

        speed = 1.5f;
        Damage = 25;
        // Stats come from Level directly, not from Base and offer values; Level 5 gives MHP 250,
        // Atk 20 and Def 11.
        MHP = Level * 10 + 200;
        HP = Level * 10 + 200;
        Atk = 15 + Level;
        Def = 10 + (Level / 5f);

        // The angle of the vector from backend to carpos makes local right point at carpos; with
        // carpos straight to the left, for example, the angle is 180 degrees.
        Vector3 b = carpos.position - backend.transform.position;
        float angle = Mathf.Atan2(b.y, b.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, 0, angle);
    }

    // Update is called once per frame
    private void Update()
    {
        Checkburn();
        Checkfrost();

        if(HP <= 0 && !Dead)
        {
            Dead = true;
            GetComponent<Collider2D>().enabled = false;
            Effect.Spawnpoint = gameObject.transform;
            Effect.Frost = true;
            Effect.UseEffect();
            transform.position = backend.transform.position;
            HP = MHP;
            gameObject.SetActive(false);
        }
        else if (Vector3.Distance(transform.position, carpos.position) > 2.0f)
        {
            // Translate works in local space by default, so this moves along the facing set in
            // OnEnable.
            transform.Translate(Vector3.right * Time.deltaTime * speed);
        }
        else if (transform.position.y < -3)
        {
            Dead = true;
            Effect.Spawnpoint = gameObject.transform;
            Effect.Frost = true;
            Effect.UseEffect();
            transform.position = backend.transform.position;
            HP = MHP;
            gameObject.SetActive(false);
        }
        
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Tank" && !Dead)
        {
            HP = 0;
            Dead = true;
            // The tank takes Atk times 1.5, which is 30 at Atk 20.
            SendDam.GetComponent<HPManager>().DamageIncome(Atk*1.5f);
            Bulletcontrol.stunwork();
            BG.GetComponent<BgMove>().crash = true;
            heathbar.transform.localScale = new Vector3(0, heathbar.transform.localScale.y, heathbar.transform.localScale.z);
            Effect.Spawnpoint = gameObject.transform;
            // Spawnpoint now refers to this bubble's own transform, so this offset moves the
            // bubble itself until the move to backend below returns it.
            Effect.Spawnpoint.position = new Vector3(Effect.Spawnpoint.position.x - 1.75f, Effect.Spawnpoint.position.y - 1.75f, Effect.Spawnpoint.position.z);
            Effect.UseEffect();
            transform.position = backend.transform.position;
            HP = MHP;
            gameObject.SetActive(false);
        }
    }
}
