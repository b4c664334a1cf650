/*
 * A flying enemy that spawns at backend, lowered by a random 0 to 1 unit. It flies left and
 * slightly down until x = 2.8, attacks between 2.8 and -2.4, then climbs away and deactivates as a
 * kill above y = 5.5. The field a is reset to 0 on each enable and speeds up the climb on every
 * frame of retreat.
 */
using System;
using UnityEngine;

public class Flydino : Scriptmon
{
    private float a;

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
        a = 0;

        Vector3 s;
        s.x = backend.transform.position.x;
        s.y = backend.transform.position.y - UnityEngine.Random.Range(0f, 1f);
        s.z = backend.transform.position.z;
        transform.position = s;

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
        // Horizontal speed is speed + 1 normally and speed while Bg.crash2 is set. The downward
        // drift is (speed + 1) / 6, so speed 2 gives 3 units left and 0.5 down per second.
        if (!Bg.crash2)
        {
            transform.Translate(Vector3.left * Time.deltaTime * (speed + 1.0f));
        }
        else
        {
            transform.Translate(Vector3.left * Time.deltaTime * speed);
        }
        transform.Translate(Vector3.down * Time.deltaTime * (speed + 1.0f) / 6.0f);
        check("Walk", true);
    }

    public void retreat()
    {
        // a grows by 0.05 per call with no time scaling, so the climb rate is (speed + 1) / 3 + a;
        // at speed 2 after 20 frames that is 1 + 1 = 2 units per second.
        a += 0.05f;
        if (!Bg.crash2)
        {
            transform.Translate(Vector3.left * Time.deltaTime * (speed + 1.0f));
        }
        else
        {
            transform.Translate(Vector3.left * Time.deltaTime * speed);
        }
        transform.Translate(Vector3.up * Time.deltaTime * ((speed + 1.0f)/ 3.0f + a));
        check("Walk", true);
    }
}
