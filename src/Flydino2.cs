using System;
using UnityEngine;

public class Flydino2 : Scriptmon
{
    private float a;
    private bool up;
    private float center;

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
        up = false;
        a = 0.1f;

        Vector3 s;
        s.x = backend.transform.position.x;
        s.y = backend.transform.position.y - UnityEngine.Random.Range(0f, 1f);
        s.z = backend.transform.position.z;
        transform.position = s;
        // Center is fixed once per spawn, 1.7 below the randomized start height.
        center = transform.position.y - 1.7f;

        gameObject.GetComponent<CircleCollider2D>().enabled = true;
        busy = false;
        isAtk = false;
        Dead = false;

        heathbar.transform.localScale = heathbarmax.transform.localScale;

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
        else if (transform.position.x > 2.8f)
        {
            walk();
        }
        else if (transform.position.x > -2.4f)
        {
            atk();
        }
        else
        {
            retreat();

            if (transform.position.y > 5.5f)
            {
                MonsterShotManager.GetComponent<MonManeger>().countkill++;
                gameObject.SetActive(false);
            }
        }
        
    }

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
        // a acts as a vertical speed. It grows by 0.08 per frame, scaled by timeScale, while
        // moving toward center and shrinks once past it, so the enemy overshoots and slows like a
        // spring.
        if (up)
        {
            if (transform.position.y < center)
            {
                a += 0.08f * Time.timeScale;
            }
            else
            {
                a -= 0.08f * Time.timeScale;
            }
            transform.Translate(Vector3.up * Time.deltaTime * a);
            // When the speed drops below 0 the direction flips and restarts at 0.1. For example,
            // going down from above center, a rises each frame until center is passed, then falls
            // until it turns negative.
            if (a < 0)
            {
                up = false;
                a = 0.1f;
            }
        }
        else
        {
            if (transform.position.y > center)
            {
                a += 0.08f * Time.timeScale;
            }
            else
            {
                a -= 0.08f * Time.timeScale;
            }
            transform.Translate(Vector3.down * Time.deltaTime * a);
            if (a < 0)
            {
                up = true;
                a = 0.1f;
            }
        }
        check("Walk", true);
    }

    public void retreat()
    {
        // Retreat adds 0.05 to a on each call without timeScale and climbs at (speed + 1) / 3 + a.
        a += 0.05f;
        if (!Bg.crash2)
        {
            transform.Translate(Vector3.left * Time.deltaTime * (speed + 1.0f));
        }
        else
        {
            transform.Translate(Vector3.left * Time.deltaTime * speed);
        }
        transform.Translate(Vector3.up * Time.deltaTime * ((speed + 1.0f) / 3.0f + a));
        check("Walk", true);
    }
}
