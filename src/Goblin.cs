/*
 * A ground enemy that walks while x > 2.8 and attacks between 2.8 and -2.4. Past -2.4 it hits the
 * target for twice its Atk and flags a crash. Each enable resets its look, status effects and
 * health bar, and recomputes stats from Base values plus offer growth times Level.
 */
using UnityEngine;

public class Goblin : Scriptmon
{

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

        // Force the first model and material each spawn, so a reused goblin does not keep a look
        // from its earlier life. A sprite goblin has no materials to set.
        Model = Manager.Monster_Model.Model1;
        if (mats.Length > 0)
        {
            planeRenderer.material = mats[0];
        }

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

        // For example, BaseAtk 10, offer.atk 2 and Level 4 give Atk 18.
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
            // Zero HP makes the next Update take the Removemon branch instead of this one; with
            // Atk 18 the target takes 36.
            HP = 0;
            SendDam.GetComponent<HPManager>().DamageIncome(Atk * 2);
            BG.GetComponent<BgMove>().crash = true;
            heathbar.transform.localScale = new Vector3(0, heathbar.transform.localScale.y, heathbar.transform.localScale.z);
        }
        
    }
}
