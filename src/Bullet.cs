/*
 * Drives one fired projectile per Bullet component, choosing its motion and damage each frame from
 * Bullettype while the game is in the Playing state. Straight and curving shots fly along their
 * local right axis and switch themselves off at or below y = -3.1 or after a two-second timer,
 * while Explode and Frost shells sweep a 4 by 3 area when they land or touch a live monster. Laser
 * and Cannon are hold-to-charge beams whose whole state lives in the integer Charge: it counts up
 * while the left button is held right of the screen's first quarter, then counts through a firing
 * window, and drains back if released early. Hits are delivered by writing Damage and Pierce into
 * the monster's Scriptmon and then either setting isAtk or calling Hit(). The beams share
 * BulletManager.busy and lockgun with the firing code and take MP from PlayerStatus once per shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Relies on Unity calling OnEnable each time the object is activated and OnDisable each time it is
/// deactivated, so one object can serve several shots as long as per-shot fields are reset there.
/// </summary>
public class Bullet : MonoBehaviour
{
    /// <summary>
    /// Its Shot coroutine is started from here at the moment the Cannon beam is released.
    /// </summary>
    public BgMove BgEffect;
    /// <summary>
    /// Selects the branch taken in Update, OnEnable and OnTriggerStay2D; the beams separately
    /// compare the player's selected weapon in Status.bulletset with their own type to end early
    /// after a switch.
    /// </summary>
    public Manager.Bullet_Type Bullettype;
    /// <summary>
    /// Supplies the selected weapon checked on beam frames, and the choose list whose PlayerMp is
    /// reduced by BulletUse when a beam fires.
    /// </summary>
    public PlayerStatus Status;
    /// <summary>
    /// Shared flags: busy is cleared whenever a beam ends, and lockgun is raised while the Cannon
    /// beam is sustained and cleared when it ends.
    /// </summary>
    public BulletManager BulletManager;
    public Manager.Bullet_Type nowtype;
    /// <summary>
    /// Its num field picks which choose entry in Status pays the MP cost.
    /// </summary>
    public HPManager MainHPMP;
    /// <summary>
    /// Cannon aim in degrees, taken once from the pointer at release and kept for the whole
    /// sustained beam, so moving the pointer afterwards does not steer it.
    /// </summary>
    private float anglebigray;
    /// <summary>
    /// Missile target; null means the missile is still scanning. Unity's null comparison also
    /// treats a destroyed target as null, which restarts the scan.
    /// </summary>
    private GameObject Lockon;
    /// <summary>
    /// Set to startpoint whenever a missile locks a target.
    /// </summary>
    private Transform Lockonrotate;

    /// <summary>
    /// Horizontal gap from the missile to its current lock, with 1000 meaning no lock yet; a lane
    /// hit replaces the lock only when its gap is smaller.
    /// </summary>
    public float distanceGet = 1000f,Dis=1f;
    public GameObject mon;
    /// <summary>
    /// Cleared on every trigger exit; while true the sustained Cannon bullet stops its own forward
    /// drift.
    /// </summary>
    public bool busy;
    public GameObject Target;
    /// <summary>
    /// Plays the landing effect for Explode and Frost; its shared Frost and Spawnpoint fields are
    /// written right before each UseEffect call.
    /// </summary>
    public EffectManager Effectuse;
    public Transform end,Ray;
    public float distanceCheck;
    /// <summary>
    /// DamageB and Pirece are copied into every monster hit. CD is the number of frames a Laser or
    /// Cannon must charge, and both firing windows are measured from it.
    /// </summary>
    public float DamageB, CD, Pirece;
    public bool ATKCheck, Rayuse;
    /// <summary>
    /// Beam frame counter: 1 up to below CD while charging, (int)CD + 1 when full, higher while
    /// firing, and below zero when finished. OnEnable leaves it untouched, and the charging branch
    /// only runs while it is above zero.
    /// </summary>
    public int Charge;
    /// <summary>
    /// RayStart and RayLength are the Laser's charge glow and beam, BigRayStart and BigRayLength
    /// the Cannon's; beam lengths are set as negative x scales throughout.
    /// </summary>
    public GameObject cam, BigRayLength, BigRayStart, RayLength, RayStart;
    /// <summary>
    /// startpoint is the origin of the Laser ray and of the first Cannon ray; startpoint2 and
    /// startpoint3 start two more Cannon rays in the same direction.
    /// </summary>
    public Transform startpoint, startpoint2, startpoint3;
    /// <summary>
    /// Fetched from BigRayStart in OnEnable for Cannon bullets only; its Full bool is raised at
    /// full charge.
    /// </summary>
    public Animator myAnim;
    /// <summary>
    /// Converts the pointer to world space to aim both beams.
    /// </summary>
    public Camera camera;

    /// <summary>
    /// Clears the hit-rate flags because deactivating the object stops running coroutines, so a
    /// waitatk or waitcannonatk cut short would otherwise leave atkdelay stuck true and block all
    /// beam damage on the next shot.
    /// </summary>
    private void OnEnable()
    {
        cannondelay = false;
        atkdelay = false;
        Lockon = null;
        distanceGet = 1000f;

        // Laser and Cannon get no two-second lifetime; they end through their Charge logic or the
        // nine-second timer armed when they fire.
        if (Bullettype != Manager.Bullet_Type.Laser && Bullettype != Manager.Bullet_Type.Cannon)
        {
            Invoke("hideBullet", 2f);
        }
        
        if (Bullettype==Manager.Bullet_Type.Cannon)
        {
            // Restarts the charge animation and clears Full so a completed charge from an earlier
            // activation does not show on the new shot.
            myAnim = BigRayStart.gameObject.GetComponent<Animator>();
            myAnim.Play("Start");
            myAnim.SetBool("Full", false);
        }
    }


    private void OnDisable()
    {
        // Drops any pending hideBullet timer, so a timer armed during one activation cannot switch
        // the object off during a later one.
        CancelInvoke();
    }

    // Update is called once per frame
    void Update()
    {
        // Outside the Playing state nothing moves and Charge is frozen, so a charge survives a pause.
        if (Manager.instance.Gamestatus == Manager.Player_Status.Playing)
        {
            // Every moving case uses Translate in local space, so the bullet's current z rotation
            // sets its direction of travel.
            switch (Bullettype)
            {
                case Manager.Bullet_Type.Normal:
                    NormalBullet();
                    break;

                case Manager.Bullet_Type.Machinegun:
                    // Machinegun rounds move at 20 units per second; y = -3.1 is the floor every
                    // flying type checks.
                    this.transform.Translate(Vector3.right * Time.deltaTime * 20);
                    if (this.transform.position.y <= -3.1f)
                    {
                        this.gameObject.SetActive(false);
                    }
                    break;
                case Manager.Bullet_Type.Fire:
                    this.transform.Translate(Vector3.right * Time.deltaTime * 10);
                    // Fire bends downward by 0.8 degrees per frame, scaled by timeScale so it
                    // stops when time is frozen, until it points straight down; DeltaAngle maps z
                    // into (-180, 180], so a shot at z = 30 keeps turning until it reaches -90.
                    if (Mathf.DeltaAngle(0, this.transform.eulerAngles.z) > -90)
                    {
                        this.transform.Rotate(new Vector3(0, 0, -0.8f * Time.timeScale));
                    }
                    if (this.transform.position.y <= -3.1f)
                    {
                        this.gameObject.SetActive(false);
                    }
                    break;
                case Manager.Bullet_Type.Missile:
                    // Scans only while nothing is locked; a locked missile skips the raycasts
                    // entirely.
                    if (Lockon == null)
                    {
                        // Four horizontal lanes start at x = -5 (y = 1.6, 0.5, -1 and -2.4) and
                        // run 15 units right. Raycast reports only the first collider in a lane,
                        // so a monster behind another in the same lane is never picked.
                        RaycastHit2D ray = Physics2D.Raycast(new Vector2(-5, 1.6f), new Vector2(1, 0), 15f);
                        if (ray.collider != null && ray.transform.tag == "Monster")
                        {
                            // A candidate must be closer than the current lock and more than 0.2
                            // ahead of the missile. Example: missile at x = 0, the first lane hits
                            // a monster at x = 5 so distanceGet becomes 5, the second lane hits
                            // one at x = 3 so the lock moves there, and a third at x = 0.1 fails
                            // the 0.2 test.
                            if (distanceGet > ray.collider.transform.position.x - this.transform.position.x)
                            {
                                if (ray.collider.transform.position.x - 0.2f > this.transform.position.x)
                                {
                                    distanceGet = ray.collider.transform.position.x - this.transform.position.x;
                                    Lockon = ray.collider.gameObject;
                                    Lockonrotate = startpoint;
                                }
                            }
                        }
                        // Each later lane compares against the gap left by the earlier ones, so
                        // after all four the nearest qualifying first hit is locked.
                        ray = Physics2D.Raycast(new Vector2(-5, 0.5f), new Vector2(1, 0), 15f);
                        if (ray.collider != null && ray.transform.tag == "Monster")
                        {
                            if (distanceGet > ray.collider.transform.position.x - this.transform.position.x)
                            {
                                if (ray.collider.transform.position.x - 0.2f > this.transform.position.x)
                                {
                                    distanceGet = ray.collider.transform.position.x - this.transform.position.x;
                                    Lockon = ray.collider.gameObject;
                                    Lockonrotate = startpoint;
                                }
                            }
                        }
                        // Lane at y = -1, same test.
                        ray = Physics2D.Raycast(new Vector2(-5, -1), new Vector2(1, 0), 15f);
                        if (ray.collider != null && ray.transform.tag == "Monster")
                        {
                            if (distanceGet > ray.collider.transform.position.x - this.transform.position.x)
                            {
                                if (ray.collider.transform.position.x - 0.2f > this.transform.position.x)
                                {
                                    distanceGet = ray.collider.transform.position.x - this.transform.position.x;
                                    Lockon = ray.collider.gameObject;
                                    Lockonrotate = startpoint;
                                }
                            }
                        }
                        // Lane at y = -2.4, same test.
                        ray = Physics2D.Raycast(new Vector2(-5, -2.4f), new Vector2(1, 0), 15f);
                        if (ray.collider != null && ray.transform.tag == "Monster")
                        {
                            if (distanceGet > ray.collider.transform.position.x - this.transform.position.x)
                            {
                                if (ray.collider.transform.position.x - 0.2f > this.transform.position.x)
                                {
                                    distanceGet = ray.collider.transform.position.x - this.transform.position.x;
                                    Lockon = ray.collider.gameObject;
                                    Lockonrotate = startpoint;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Steering continues only while the target is alive and still more than
                        // 0.2 ahead; once it is passed or dead the lock and distanceGet are reset,
                        // so the next frame scans again.
                        if (this.transform.position.x < Lockon.transform.position.x - 0.2f && !Lockon.GetComponent<Scriptmon>().Dead)
                        {
                            Vector2 dir = (Vector2)Lockon.transform.position - (Vector2)this.transform.position;
                            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                            // Lerping by deltaTime * 3 turns the missile a fraction of the
                            // remaining angle each frame, about 5% at 60 frames per second, so it
                            // curves toward the target rather than snapping.
                            this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.Euler(0, 0, angle), Time.deltaTime * 3);
                        }
                        else
                        {
                            Lockon = null;
                            distanceGet = 1000f;
                        }
                    }
                    // Flies forward at 8 units per second whether or not a target is locked.
                    this.transform.Translate(Vector3.right * Time.deltaTime * 8);
                    if (this.transform.position.y <= -3.1f)
                    {
                        this.gameObject.SetActive(false);
                    }
                    break;

                case Manager.Bullet_Type.Explode:
                    // Explode shells move at 10 units per second.
                    this.transform.Translate(Vector3.right * Time.deltaTime * 10);
                    if (this.transform.position.y <= -3.1f)
                    {
                        // On reaching the floor, four RaycastAll segments are cast; each starts 2
                        // units left of the shell and reaches 4 units right, since the direction
                        // is normalised and the distance argument sets the reach. Example: a shell
                        // landing at (1, -3.1) sweeps x from -1 to 3 on rows y = -4.6, -3.6, -2.6
                        // and -1.6.
                        RaycastHit2D[] hit = Physics2D.RaycastAll(new Vector2(this.transform.position.x - 2, this.transform.position.y - 1.5f), new Vector2(4, 0), 4f);
                        for (int i = 0; i < hit.Length; i++)
                        {
                            if (hit[i].collider != null && hit[i].transform.tag == "Monster")
                            {
                                Scriptmon monster = hit[i].collider.GetComponent<Scriptmon>();
                                // Every monster crossed gets the shell's values and isAtk; a
                                // monster crossed by two rows has the same values written twice,
                                // which does not add a second hit.
                                monster.Damage = DamageB;
                                monster.Pierce = Pirece;
                                monster.isAtk = true;
                            }
                            else if (hit[i].collider != null && hit[i].transform.tag != "Monster")
                            {
                                if (hit[i].transform.tag == "Item")
                                {
                                    ScriptItem ItemSet = hit[i].transform.gameObject.GetComponent<ScriptItem>();
                                    // Only grounded items react; disabling the collider keeps
                                    // later rows and frames from shooting the item again.
                                    if (ItemSet.ground)
                                    {
                                        ItemSet.Shotcheck();
                                        hit[i].transform.gameObject.GetComponent<Collider2D>().enabled = false;
                                    }
                                }
                            }
                        }
                        // Second row, 0.5 below the shell.
                        hit = Physics2D.RaycastAll(new Vector2(this.transform.position.x - 2, this.transform.position.y - 0.5f), new Vector2(4, 0), 4f);
                        for (int i = 0; i < hit.Length; i++)
                        {
                            if (hit[i].collider != null && hit[i].transform.tag == "Monster")
                            {
                                Scriptmon monster = hit[i].collider.GetComponent<Scriptmon>();
                                monster.Damage = DamageB;
                                monster.Pierce = Pirece;
                                monster.isAtk = true;
                            }
                            else if (hit[i].collider != null && hit[i].transform.tag != "Monster")
                            {
                                if (hit[i].transform.tag == "Item")
                                {
                                    ScriptItem ItemSet = hit[i].transform.gameObject.GetComponent<ScriptItem>();
                                    if (ItemSet.ground)
                                    {
                                        ItemSet.Shotcheck();
                                        hit[i].transform.gameObject.GetComponent<Collider2D>().enabled = false;
                                    }
                                }
                            }
                        }
                        // Third row, 0.5 above the shell.
                        hit = Physics2D.RaycastAll(new Vector2(this.transform.position.x - 2, this.transform.position.y + 0.5f), new Vector2(4, 0), 4f);
                        for (int i = 0; i < hit.Length; i++)
                        {
                            if (hit[i].collider != null && hit[i].transform.tag == "Monster")
                            {
                                Scriptmon monster = hit[i].collider.GetComponent<Scriptmon>();
                                monster.Damage = DamageB;
                                monster.Pierce = Pirece;
                                monster.isAtk = true;
                            }
                            else if (hit[i].collider != null && hit[i].transform.tag != "Monster")
                            {
                                if (hit[i].transform.tag == "Item")
                                {
                                    ScriptItem ItemSet = hit[i].transform.gameObject.GetComponent<ScriptItem>();
                                    if (ItemSet.ground)
                                    {
                                        ItemSet.Shotcheck();
                                        hit[i].transform.gameObject.GetComponent<Collider2D>().enabled = false;
                                    }
                                }
                            }
                        }
                        // Fourth row, 1.5 above the shell.
                        hit = Physics2D.RaycastAll(new Vector2(this.transform.position.x - 2, this.transform.position.y + 1.5f), new Vector2(4, 0), 4f);
                        for (int i = 0; i < hit.Length; i++)
                        {
                            if (hit[i].collider != null && hit[i].transform.tag == "Monster")
                            {
                                Scriptmon monster = hit[i].collider.GetComponent<Scriptmon>();
                                monster.Damage = DamageB;
                                monster.Pierce = Pirece;
                                monster.isAtk = true;
                            }
                            else if (hit[i].collider != null && hit[i].transform.tag != "Monster")
                            {
                                if (hit[i].transform.tag == "Item")
                                {
                                    ScriptItem ItemSet = hit[i].transform.gameObject.GetComponent<ScriptItem>();
                                    if (ItemSet.ground)
                                    {
                                        ItemSet.Shotcheck();
                                        hit[i].transform.gameObject.GetComponent<Collider2D>().enabled = false;
                                    }
                                }
                            }
                        }
                        // Frost is a shared field on the EffectManager, so it is set false here to
                        // select the plain version even after a Frost shell set it true.
                        Effectuse.Frost = false;
                        Effectuse.Spawnpoint = this.transform;
                        Effectuse.UseEffect();
                        this.gameObject.SetActive(false);
                    }
                    if (Mathf.DeltaAngle(0, this.transform.eulerAngles.z) > -90)
                    {
                        // Explode turns down by 0.4 degrees per frame, not scaled by timeScale,
                        // until it faces straight down.
                        this.transform.Rotate(new Vector3(0, 0, -0.4f));
                    }
                    break;
                case Manager.Bullet_Type.Frost:
                    // Frost shells share Explode's speed, floor sweep and downward turn.
                    this.transform.Translate(Vector3.right * Time.deltaTime * 10);
                    if (this.transform.position.y <= -3.1f)
                    {
                        RaycastHit2D[] hit = Physics2D.RaycastAll(new Vector2(this.transform.position.x - 2, this.transform.position.y - 1.5f), new Vector2(4, 0), 4f);
                        for (int i = 0; i < hit.Length; i++)
                        {
                            if (hit[i].collider != null && hit[i].transform.tag == "Monster")
                            {
                                Scriptmon monster = hit[i].collider.GetComponent<Scriptmon>();
                                // Before damage, burning is cleared (Burntime zeroed, then
                                // Checkburn) and frost applied; the Fire bullet does the mirror
                                // image, so the two states replace each other.
                                monster.Burntime = 0;
                                monster.Checkburn();
                                monster.FrostSet();
                                monster.Damage = DamageB;
                                monster.Pierce = Pirece;
                                monster.isAtk = true;
                            }
                            else if (hit[i].collider != null && hit[i].transform.tag != "Monster")
                            {
                                if (hit[i].transform.tag == "Item")
                                {
                                    ScriptItem ItemSet = hit[i].transform.gameObject.GetComponent<ScriptItem>();
                                    if (ItemSet.ground)
                                    {
                                        ItemSet.Shotcheck();
                                        hit[i].transform.gameObject.GetComponent<Collider2D>().enabled = false;
                                    }
                                }
                            }
                        }
                        // Second row; same frost treatment on each row.
                        hit = Physics2D.RaycastAll(new Vector2(this.transform.position.x - 2, this.transform.position.y - 0.5f), new Vector2(4, 0), 4f);
                        for (int i = 0; i < hit.Length; i++)
                        {
                            if (hit[i].collider != null && hit[i].transform.tag == "Monster")
                            {
                                Scriptmon monster = hit[i].collider.GetComponent<Scriptmon>();
                                monster.Burntime = 0;
                                monster.Checkburn();
                                monster.FrostSet();
                                monster.Damage = DamageB;
                                monster.Pierce = Pirece;
                                monster.isAtk = true;
                            }
                            else if (hit[i].collider != null && hit[i].transform.tag != "Monster")
                            {
                                if (hit[i].transform.tag == "Item")
                                {
                                    ScriptItem ItemSet = hit[i].transform.gameObject.GetComponent<ScriptItem>();
                                    if (ItemSet.ground)
                                    {
                                        ItemSet.Shotcheck();
                                        hit[i].transform.gameObject.GetComponent<Collider2D>().enabled = false;
                                    }
                                }
                            }
                        }
                        hit = Physics2D.RaycastAll(new Vector2(this.transform.position.x - 2, this.transform.position.y + 0.5f), new Vector2(4, 0), 4f);
                        for (int i = 0; i < hit.Length; i++)
                        {
                            if (hit[i].collider != null && hit[i].transform.tag == "Monster")
                            {
                                Scriptmon monster = hit[i].collider.GetComponent<Scriptmon>();
                                monster.Burntime = 0;
                                monster.Checkburn();
                                monster.FrostSet();
                                monster.Damage = DamageB;
                                monster.Pierce = Pirece;
                                monster.isAtk = true;
                            }
                            else if (hit[i].collider != null && hit[i].transform.tag != "Monster")
                            {
                                if (hit[i].transform.tag == "Item")
                                {
                                    ScriptItem ItemSet = hit[i].transform.gameObject.GetComponent<ScriptItem>();
                                    if (ItemSet.ground)
                                    {
                                        ItemSet.Shotcheck();
                                        hit[i].transform.gameObject.GetComponent<Collider2D>().enabled = false;
                                    }
                                }
                            }
                        }
                        hit = Physics2D.RaycastAll(new Vector2(this.transform.position.x - 2, this.transform.position.y + 1.5f), new Vector2(4, 0), 4f);
                        for (int i = 0; i < hit.Length; i++)
                        {
                            if (hit[i].collider != null && hit[i].transform.tag == "Monster")
                            {
                                Scriptmon monster = hit[i].collider.GetComponent<Scriptmon>();
                                monster.Burntime = 0;
                                monster.Checkburn();
                                monster.FrostSet();
                                monster.Damage = DamageB;
                                monster.Pierce = Pirece;
                                monster.isAtk = true;
                            }
                            else if (hit[i].collider != null && hit[i].transform.tag != "Monster")
                            {
                                if (hit[i].transform.tag == "Item")
                                {
                                    ScriptItem ItemSet = hit[i].transform.gameObject.GetComponent<ScriptItem>();
                                    if (ItemSet.ground)
                                    {
                                        ItemSet.Shotcheck();
                                        hit[i].transform.gameObject.GetComponent<Collider2D>().enabled = false;
                                    }
                                }
                            }
                        }
                        // Selects the frost version of the shared landing effect.
                        Effectuse.Frost = true;
                        Effectuse.Spawnpoint = this.transform;
                        Effectuse.UseEffect();
                        this.gameObject.SetActive(false);
                    }
                    if (Mathf.DeltaAngle(0, this.transform.eulerAngles.z) > -90)
                    {
                        this.transform.Rotate(new Vector3(0, 0, -0.4f));
                    }
                    break;

                case Manager.Bullet_Type.Shotgun:
                    // Shotgun pellets move at 35 units per second; their hits come only from
                    // OnTriggerStay2D.
                    this.transform.Translate(Vector3.right * Time.deltaTime * 35);
                    if (this.transform.position.y <= -3.1f)
                    {
                        this.gameObject.SetActive(false);
                    }
                    break;

                case Manager.Bullet_Type.Laser:
                    // A drained charge ends here; the code below still runs this frame, but none
                    // of its branches can restart the beam from a negative Charge.
                    if (Charge < 0)
                    {
                        this.gameObject.SetActive(false);
                        RayStart.SetActive(false);
                        RayLength.SetActive(false);
                        BulletManager.busy = false;
                    }
                    // Charging needs the button held, the pointer right of the leftmost quarter of
                    // the screen, and Charge strictly between 0 and CD.
                    if (Input.GetMouseButton(0) && Input.mousePosition.x > Screen.width * 0.25 && Charge > 0 && Charge < CD)
                    {
                        Charge++;
                        if (Charge < CD)
                        {
                            // Sound 10 plays for the first quarter of CD, 11 up to half, and 12
                            // for the rest, since any Charge below CD is also below CD / 0.75.
                            // With CD = 60 after the increment: 1 to 14 give 10, 15 to 29 give 11,
                            // 30 to 59 give 12, and 60 plays no charge sound.
                            if (Charge < CD / 4)
                            {
                                Manager.instance.Bulletsound(10);
                            }
                            else if (Charge < CD / 2)
                            {
                                Manager.instance.Bulletsound(11);
                            }
                            else if (Charge < CD / 0.75)
                            {
                                Manager.instance.Bulletsound(12);
                            }
                        }
                        // The glow grows linearly to 30 at full charge; CD = 60 and Charge = 30
                        // give a scale of 15.
                        RayStart.transform.localScale = new Vector3(30f / CD * Charge, 30f / CD * Charge, 0.1f);
                        // On reaching CD the beam appears and a nine-second hideBullet timer caps
                        // its life. Charge jumps to (int)CD + 1, which is above CD even when CD
                        // has a fraction, so the next frame takes the firing branch. The MP cost
                        // is taken here, once per shot.
                        if (Charge >= CD)
                        {
                            Manager.instance.Bulletsound(1);
                            Invoke("hideBullet", 9f);
                            this.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                            RayLength.SetActive(true);
                            Charge = (int)CD + 1;
                            Status.GetComponent<PlayerStatus>().choose[MainHPMP.GetComponent<HPManager>().num].PlayerMp -= Status.GetComponent<PlayerStatus>().choose[MainHPMP.GetComponent<HPManager>().num].BulletUse;
                        }
                    }
                    else if (Input.GetMouseButton(0) && Input.mousePosition.x > Screen.width * 0.25 && Charge > CD && Charge <= 150 + CD)
                    {
                        // Aim is recomputed every frame, so the Laser follows the pointer.
                        Vector2 Mouse_position = new Vector2(camera.ScreenToWorldPoint(Input.mousePosition).x, camera.ScreenToWorldPoint(Input.mousePosition).y);
                        Vector2 dir1 = Mouse_position - (Vector2)startpoint.position;
                        float angle = Mathf.Atan2(dir1.y, dir1.x) * Mathf.Rad2Deg;
                        this.transform.rotation = Quaternion.Euler(0, 0, angle);
                        // The bullet object is parked off-screen at (-20, -20) and only moved to
                        // the beam's end when a monster is hit.
                        this.transform.position = new Vector2(-20, -20);
                        // The direction (sin(-(angle - 90)), cos(-(angle - 90))) equals (cos
                        // angle, sin angle), a unit vector toward the pointer; the ray reaches 20
                        // units. RaycastAll returns hits ordered by distance, which the
                        // stop-at-first-monster loop below depends on.
                        RaycastHit2D[] hit = Physics2D.RaycastAll(startpoint.position, new Vector2(Mathf.Sin((angle - 90) * Mathf.Deg2Rad * -1), Mathf.Cos((angle - 90) * Mathf.Deg2Rad * -1)), 20f);
                        for (int j = 0; j < hit.Length; j++)
                        {
                            if (hit[j].collider != null && hit[j].transform.tag == "Monster")
                            {
                                // The nearest monster stops the beam: the bullet moves just past
                                // the hit point and the beam is stretched to 2.75 times the
                                // distance from startpoint to that point.
                                this.transform.position = new Vector3(hit[j].point.x + 0.1f, hit[j].point.y, 4);
                                RayLength.transform.localScale = new Vector3(-(Vector3.Distance(startpoint.transform.position, this.transform.position) * 2.75f), 4, 1);
                                Scriptmon monster = hit[j].collider.gameObject.GetComponent<Scriptmon>();
                                monster.Damage = DamageB;
                                monster.Pierce = Pirece;
                                // Hit() runs at most once per 0.05 s: atkdelay is set here and
                                // cleared by waitatk.
                                if (!atkdelay)
                                {
                                    atkdelay = true;
                                    monster.Hit();
                                    StartCoroutine(waitatk());
                                }
                                // A monster that has died loses its collider, so next frame's ray
                                // passes through it.
                                if (monster.Dead)
                                {
                                    hit[j].collider.gameObject.GetComponent<Collider2D>().enabled = false;
                                }
                                // Setting j to hit.Length ends the loop at this monster.
                                j = hit.Length;
                            }
                            else if (hit[j].collider != null && hit[j].transform.tag != "Monster")
                            {
                                // Items in front of the monster are shot and lose their collider
                                // without the ground check used elsewhere; the loop carries on
                                // past them.
                                if (hit[j].transform.tag == "Item")
                                {
                                    hit[j].transform.GetComponent<ScriptItem>().Shotcheck();
                                    hit[j].transform.gameObject.GetComponent<Collider2D>().enabled = false;
                                }
                                else
                                {
                                    // Any other collider resets the beam to full length and parks
                                    // the bullet, but a monster further along the ray shortens it
                                    // again in a later pass of the loop.
                                    RayLength.transform.localScale = new Vector3(-40, 4, 1);
                                    this.transform.position = new Vector2(-20, -20);
                                }
                            }
                            else
                            {
                                RayLength.transform.localScale = new Vector3(-40, 4, 1);
                                this.transform.position = new Vector2(-20, -20);
                            }
                        }
                        // No hits at all: full-length beam with the bullet parked.
                        if (hit.Length == 0)
                        {
                            RayLength.transform.localScale = new Vector3(-40, 4, 1);
                            this.transform.position = new Vector2(-20, -20);
                        }
                        // The beam sprite is turned to the same angle as the ray.
                        RayLength.transform.rotation = Quaternion.Euler(0, 0, angle);
                        // Advances the firing window; once Charge passes 150 + CD the else branch
                        // ends the beam.
                        Charge++;
                        // Selecting another weapon mid-beam resets Charge to 0 and ends everything
                        // at once.
                        if (Status.bulletset.bullettype != Manager.Bullet_Type.Laser)
                        {
                            Charge = 0;
                            this.gameObject.SetActive(false);
                            RayStart.SetActive(false);
                            RayLength.SetActive(false);
                            BulletManager.busy = false;
                        }
                    }
                    else
                    {
                        // On release, or when the pointer leaves the zone, a full or spent beam
                        // ends. A partial charge drains instead, even if the button is pressed
                        // again once it is down to zero.
                        if (Charge >= CD || Charge >= 150 + CD)
                        {
                            // Ending a beam hides both its visuals and clears BulletManager.busy.
                            this.gameObject.SetActive(false);
                            RayStart.SetActive(false);
                            RayLength.SetActive(false);
                            BulletManager.busy = false;
                        }
                        else
                        {
                            // Draining mirrors charging: the glow shrinks with Charge, and after
                            // reaching 0 one more step makes it -1, which the check at the top of
                            // the case turns into the end of the shot.
                            RayStart.transform.localScale = new Vector3(30f / CD * Charge, 30f / CD * Charge, 0.1f);
                            Charge --;
                            if (Status.bulletset.bullettype != Manager.Bullet_Type.Laser)
                            {
                                Charge = 0;
                                this.gameObject.SetActive(false);
                                RayStart.SetActive(false);
                                RayLength.SetActive(false);
                                BulletManager.busy = false;
                            }
                        }
                    }
                    break;

                case Manager.Bullet_Type.Cannon:
                    if (Charge < 0)
                    {
                        // Besides what the Laser clears, ending a Cannon shot also drops Full and
                        // BulletManager.lockgun.
                        this.gameObject.SetActive(false);
                        BigRayStart.SetActive(false);
                        BigRayLength.SetActive(false);
                        BulletManager.busy = false;
                        myAnim.SetBool("Full", false);
                        BulletManager.lockgun = false;
                    }
                    // Charging works as for the Laser, with the same sound steps, but the glow
                    // grows to 80 and no MP is taken yet.
                    if (Input.GetMouseButton(0) && Input.mousePosition.x > Screen.width * 0.25 && Charge > 0 && Charge < CD)
                    {
                        Charge++;
                        if (Charge < CD / 4)
                        {
                            Manager.instance.Bulletsound(10);
                        }
                        else if (Charge < CD / 2)
                        {
                            Manager.instance.Bulletsound(11);
                        }
                        else if (Charge < CD / 0.75)
                        {
                            Manager.instance.Bulletsound(12);
                        }
                        // CD = 40 and Charge = 10 give a glow scale of 80 / 40 * 10 = 20.
                        BigRayStart.transform.localScale = new Vector3(80f / CD * Charge, 80f / CD * Charge, 0.1f);
                        // At full charge the glow is fixed at 35, the beam is shown collapsed to x
                        // = -0.1, Full is raised and Charge moves to (int)CD + 1, the ready state.
                        if (Charge >= CD)
                        {
                            this.transform.localScale = new Vector3(1, 1, 1);
                            BigRayStart.transform.localScale = new Vector3(35, 35, 1);
                            BigRayLength.transform.localScale = new Vector3(-0.1f, BigRayLength.transform.localScale.y, BigRayLength.transform.localScale.z);
                            BigRayLength.SetActive(true);
                            myAnim.SetBool("Full", true);
                            Charge = (int)CD + 1;
                        }
                        // Switching weapon while charging cancels without any MP cost.
                        if (Status.bulletset.bullettype != Manager.Bullet_Type.Cannon)
                        {
                            Charge = 0;
                            this.gameObject.SetActive(false);
                            BigRayStart.SetActive(false);
                            BigRayLength.SetActive(false);
                            BulletManager.busy = false;
                            myAnim.SetBool("Full", false);
                        }
                    }
                    else if (Input.GetMouseButton(0) && Input.mousePosition.x > Screen.width * 0.25 && Charge > CD && Charge < CD + 2)
                    {
                        Manager.instance.Bulletsound(13);
                        if (Status.bulletset.bullettype != Manager.Bullet_Type.Cannon)
                        {
                            Charge = 0;
                            this.gameObject.SetActive(false);
                            BigRayStart.SetActive(false);
                            BigRayLength.SetActive(false);
                            BulletManager.busy = false;
                            myAnim.SetBool("Full", false);
                        }
                    }
                    else if (Input.mousePosition.x > Screen.width * 0.25 && Charge == (int)CD + 1)
                    {
                        Manager.instance.Bulletsound(8);
                        // Firing arms a nine-second timer, moves Charge to (int)CD + 2, opens the
                        // beam at full size, aims once from the pointer, starts the background
                        // effect and takes the MP cost.
                        Invoke("hideBullet", 9f);
                        Charge = (int)CD + 2;
                        BigRayLength.transform.localScale = new Vector3(-40, 32, 1);
                        this.transform.position = new Vector2(-20, -20);
                        Vector2 Mouse_position = new Vector2(camera.ScreenToWorldPoint(Input.mousePosition).x, camera.ScreenToWorldPoint(Input.mousePosition).y);
                        Vector2 dir1 = Mouse_position - (Vector2)startpoint.position;
                        anglebigray = Mathf.Atan2(dir1.y, dir1.x) * Mathf.Rad2Deg;
                        BigRayLength.transform.rotation = Quaternion.Euler(0, 0, anglebigray);
                        StartCoroutine(BgEffect.Shot());
                        Status.GetComponent<PlayerStatus>().choose[MainHPMP.GetComponent<HPManager>().num].PlayerMp -= Status.GetComponent<PlayerStatus>().choose[MainHPMP.GetComponent<HPManager>().num].BulletUse;
                        if (Status.bulletset.bullettype != Manager.Bullet_Type.Cannon)
                        {
                            Charge = 0;
                            this.gameObject.SetActive(false);
                            BigRayStart.SetActive(false);
                            BigRayLength.SetActive(false);
                            BulletManager.busy = false;
                            myAnim.SetBool("Full", false);
                        }
                    }
                    else if (Input.mousePosition.x > Screen.width * 0.25 && Charge <= 100 + CD && Charge >= (int)CD + 2)
                    {
                        // lockgun stays raised on every frame of the beam.
                        BulletManager.lockgun = true;
                        // The bullet, parked off-screen when the beam fired, keeps drifting right
                        // at 20 units per second unless busy is set.
                        if (!busy)
                        {
                            this.transform.Translate(Vector3.right * Time.deltaTime * 20);
                        }
                        Charge++;
                        // Editor-only line showing the first ray, 10 units long.
                        Debug.DrawLine(startpoint.position, new Vector2(startpoint.position.x + (Mathf.Sin((anglebigray - 90) * Mathf.Deg2Rad * -1)) * 10, startpoint.position.y + (Mathf.Cos((anglebigray - 90) * Mathf.Deg2Rad * -1)) * 10), Color.white);
                        // Three rays from startpoint, startpoint2 and startpoint3 follow the fixed
                        // anglebigray; unlike the Laser, every monster along each 20-unit ray is
                        // hit, so the Cannon pierces.
                        RaycastHit2D[] hit = Physics2D.RaycastAll(startpoint.position, new Vector2(Mathf.Sin((anglebigray - 90) * Mathf.Deg2Rad * -1), Mathf.Cos((anglebigray - 90) * Mathf.Deg2Rad * -1)), 20f);
                        for (int j = 0; j < hit.Length; j++)
                        {
                            if (hit[j].collider != null && hit[j].transform.tag == "Monster")
                            {
                                Scriptmon monster = hit[j].collider.GetComponent<Scriptmon>();
                                monster.Damage = DamageB;
                                monster.Pierce = Pirece;
                                // Damage lands only on frames when atkdelay is false; a monster
                                // crossed by two or three rays gets Hit() once per ray on such a
                                // frame.
                                if (!atkdelay)
                                {
                                    monster.Hit();
                                }
                            }
                            else if (hit[j].collider != null && hit[j].transform.tag != "Monster")
                            {
                                if (hit[j].transform.tag == "Item")
                                {
                                    ScriptItem ItemSet = hit[j].transform.gameObject.GetComponent<ScriptItem>();
                                    if (ItemSet.ground)
                                    {
                                        ItemSet.Shotcheck();
                                        hit[j].transform.gameObject.GetComponent<Collider2D>().enabled = false;
                                    }
                                }
                            }
                        }
                        // Second ray, from startpoint2.
                        hit = Physics2D.RaycastAll(startpoint2.position, new Vector2(Mathf.Sin((anglebigray - 90) * Mathf.Deg2Rad * -1), Mathf.Cos((anglebigray - 90) * Mathf.Deg2Rad * -1)), 20f);
                        for (int j = 0; j < hit.Length; j++)
                        {
                            if (hit[j].collider != null && hit[j].transform.tag == "Monster")
                            {
                                Scriptmon monster = hit[j].collider.GetComponent<Scriptmon>();
                                monster.Damage = DamageB;
                                monster.Pierce = Pirece;
                                if (!atkdelay)
                                {
                                    monster.Hit();
                                }
                            }
                            else if (hit[j].collider != null && hit[j].transform.tag != "Monster")
                            {
                                if (hit[j].transform.tag == "Item")
                                {
                                    ScriptItem ItemSet = hit[j].transform.gameObject.GetComponent<ScriptItem>();
                                    if (ItemSet.ground)
                                    {
                                        ItemSet.Shotcheck();
                                        hit[j].transform.gameObject.GetComponent<Collider2D>().enabled = false;
                                    }
                                }
                            }
                        }
                        // Third ray, from startpoint3.
                        hit = Physics2D.RaycastAll(startpoint3.position, new Vector2(Mathf.Sin((anglebigray - 90) * Mathf.Deg2Rad * -1), Mathf.Cos((anglebigray - 90) * Mathf.Deg2Rad * -1)), 20f);
                        for (int j = 0; j < hit.Length; j++)
                        {
                            if (hit[j].collider != null && hit[j].transform.tag == "Monster")
                            {
                                Scriptmon monster = hit[j].collider.GetComponent<Scriptmon>();
                                monster.Damage = DamageB;
                                monster.Pierce = Pirece;
                                if (!atkdelay)
                                {
                                    monster.Hit();
                                }
                            }
                            else if (hit[j].collider != null && hit[j].transform.tag != "Monster")
                            {
                                if (hit[j].transform.tag == "Item")
                                {
                                    ScriptItem ItemSet = hit[j].transform.gameObject.GetComponent<ScriptItem>();
                                    if (ItemSet.ground)
                                    {
                                        ItemSet.Shotcheck();
                                        hit[j].transform.gameObject.GetComponent<Collider2D>().enabled = false;
                                    }
                                }
                            }
                        }
                        // After the sweeps atkdelay is set and waitcannonatk clears it 0.05 s
                        // later; cannondelay keeps a second wait from starting while one is
                        // pending, so damage ticks roughly every 0.05 s.
                        atkdelay = true;
                        if (!cannondelay)
                        {
                            StartCoroutine(waitcannonatk());
                        }
                        // Switching weapon ends the beam and hides both the Cannon and the Laser
                        // visuals.
                        if (Status.bulletset.bullettype != Manager.Bullet_Type.Cannon)
                        {
                            Charge = 0;
                            this.gameObject.SetActive(false);
                            BigRayStart.SetActive(false);
                            BigRayLength.SetActive(false);
                            BulletManager.busy = false;
                            BulletManager.lockgun = false;
                        }
                        if (Status.bulletset.bullettype != Manager.Bullet_Type.Cannon)
                        {
                            Charge = 0;
                            this.gameObject.SetActive(false);
                            RayStart.SetActive(false);
                            RayLength.SetActive(false);
                            BulletManager.busy = false;
                        }
                    }
                    else
                    {
                        // Covers release before full charge, which drains, and also the pointer
                        // entering the leftmost quarter when full or during the beam: any Charge
                        // from (int)CD + 1 upward ends the shot, so a full charge abandoned there
                        // costs no MP.
                        if (Charge >= (int)CD + 1 || Charge >= (int)CD + 100)
                        {
                            this.gameObject.SetActive(false);
                            BigRayStart.SetActive(false);
                            BigRayLength.SetActive(false);
                            BulletManager.busy = false;
                            myAnim.SetBool("Full", false);
                            BulletManager.lockgun = false;
                        }
                        else
                        {
                            // Partial charges shrink back one frame at a time and reach -1 and the
                            // end check exactly as the Laser does.
                            BigRayStart.transform.localScale = new Vector3(80f / CD * Charge, 80f / CD * Charge, 0.1f);
                            Charge--;
                            if (Status.bulletset.bullettype != Manager.Bullet_Type.Cannon)
                            {
                                Charge = 0;
                                this.gameObject.SetActive(false);
                                BigRayStart.SetActive(false);
                                BigRayLength.SetActive(false);
                                BulletManager.busy = false;
                                BulletManager.lockgun = false;
                            }
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke, so renaming it stops the two-second and nine-second timers
    /// without a compile error.
    /// </summary>
    public void hideBullet()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called from Update for Normal bullets: 15 units per second along local right, switched off
    /// at the floor.
    /// </summary>
    public void NormalBullet()
    {
        this.transform.Translate(Vector3.right * Time.deltaTime * 15);
        if (this.transform.position.y <= -3.1f)
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs on every physics step while this bullet's trigger overlaps another collider, so any
    /// effect that neither deactivates the bullet nor disables the other collider repeats each
    /// step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        // Grounded items are shot once; disabling their collider ends further overlaps with them.
        if (other.gameObject.tag == "Item")
        {
            ScriptItem ItemSet = other.transform.gameObject.GetComponent<ScriptItem>();
            if (ItemSet.ground)
            {
                ItemSet.Shotcheck();
                other.transform.gameObject.GetComponent<Collider2D>().enabled = false;
            }
        }
        else if (other.gameObject.tag == "Monster" && !other.gameObject.GetComponent<Scriptmon>().Dead)
        {
            // Frost and Explode burst on contact with the same four-row sweep and landing effect
            // as at the floor; the touched monster takes damage only if one of the rows crosses
            // it.
            if (Bullettype == Manager.Bullet_Type.Frost)
            {
                RaycastHit2D[] hit = Physics2D.RaycastAll(new Vector2(this.transform.position.x - 2, this.transform.position.y - 1.5f), new Vector2(4, 0), 4f);
                for (int i = 0; i < hit.Length; i++)
                {
                    if (hit[i].collider != null && hit[i].transform.tag == "Monster")
                    {
                        Scriptmon monster = hit[i].collider.GetComponent<Scriptmon>();
                        monster.Burntime = 0;
                        monster.Checkburn();
                        monster.FrostSet();
                        monster.Damage = DamageB;
                        monster.Pierce = Pirece;
                        monster.isAtk = true;
                    }
                    else if (hit[i].collider != null && hit[i].transform.tag != "Monster")
                    {
                        if (hit[i].transform.tag == "Item")
                        {
                            ScriptItem ItemSet = hit[i].transform.gameObject.GetComponent<ScriptItem>();
                            if (ItemSet.ground)
                            {
                                ItemSet.Shotcheck();
                                hit[i].transform.gameObject.GetComponent<Collider2D>().enabled = false;
                            }
                        }
                    }
                }
                hit = Physics2D.RaycastAll(new Vector2(this.transform.position.x - 2, this.transform.position.y - 0.5f), new Vector2(4, 0), 4f);
                for (int i = 0; i < hit.Length; i++)
                {
                    if (hit[i].collider != null && hit[i].transform.tag == "Monster")
                    {
                        Scriptmon monster = hit[i].collider.GetComponent<Scriptmon>();
                        monster.Burntime = 0;
                        monster.Checkburn();
                        monster.FrostSet();
                        monster.Damage = DamageB;
                        monster.Pierce = Pirece;
                        monster.isAtk = true;
                    }
                    else if (hit[i].collider != null && hit[i].transform.tag != "Monster")
                    {
                        if (hit[i].transform.tag == "Item")
                        {
                            ScriptItem ItemSet = hit[i].transform.gameObject.GetComponent<ScriptItem>();
                            if (ItemSet.ground)
                            {
                                ItemSet.Shotcheck();
                                hit[i].transform.gameObject.GetComponent<Collider2D>().enabled = false;
                            }
                        }
                    }
                }
                hit = Physics2D.RaycastAll(new Vector2(this.transform.position.x - 2, this.transform.position.y + 0.5f), new Vector2(4, 0), 4f);
                for (int i = 0; i < hit.Length; i++)
                {
                    if (hit[i].collider != null && hit[i].transform.tag == "Monster")
                    {
                        Scriptmon monster = hit[i].collider.GetComponent<Scriptmon>();
                        monster.Burntime = 0;
                        monster.Checkburn();
                        monster.FrostSet();
                        monster.Damage = DamageB;
                        monster.Pierce = Pirece;
                        monster.isAtk = true;
                    }
                    else if (hit[i].collider != null && hit[i].transform.tag != "Monster")
                    {
                        if (hit[i].transform.tag == "Item")
                        {
                            ScriptItem ItemSet = hit[i].transform.gameObject.GetComponent<ScriptItem>();
                            if (ItemSet.ground)
                            {
                                ItemSet.Shotcheck();
                                hit[i].transform.gameObject.GetComponent<Collider2D>().enabled = false;
                            }
                        }
                    }
                }
                hit = Physics2D.RaycastAll(new Vector2(this.transform.position.x - 2, this.transform.position.y + 1.5f), new Vector2(4, 0), 4f);
                for (int i = 0; i < hit.Length; i++)
                {
                    if (hit[i].collider != null && hit[i].transform.tag == "Monster")
                    {
                        Scriptmon monster = hit[i].collider.GetComponent<Scriptmon>();
                        monster.Burntime = 0;
                        monster.Checkburn();
                        monster.FrostSet();
                        monster.Damage = DamageB;
                        monster.Pierce = Pirece;
                        monster.isAtk = true;
                    }
                    else if (hit[i].collider != null && hit[i].transform.tag != "Monster")
                    {
                        if (hit[i].transform.tag == "Item")
                        {
                            ScriptItem ItemSet = hit[i].transform.gameObject.GetComponent<ScriptItem>();
                            if (ItemSet.ground)
                            {
                                ItemSet.Shotcheck();
                                hit[i].transform.gameObject.GetComponent<Collider2D>().enabled = false;
                            }
                        }
                    }
                }
                // Frost version of the landing effect, then the shell is switched off.
                Effectuse.Frost = true;
                Effectuse.Spawnpoint = this.transform;
                Effectuse.UseEffect();
                this.gameObject.SetActive(false);
            }
            else if (Bullettype == Manager.Bullet_Type.Explode)
            {
                RaycastHit2D[] hit = Physics2D.RaycastAll(new Vector2(this.transform.position.x - 2, this.transform.position.y - 1.5f), new Vector2(4, 0), 4f);
                for (int i = 0; i < hit.Length; i++)
                {
                    if (hit[i].collider != null && hit[i].transform.tag == "Monster")
                    {
                        Scriptmon monster = hit[i].collider.GetComponent<Scriptmon>();
                        monster.Damage = DamageB;
                        monster.Pierce = Pirece;
                        monster.isAtk = true;
                    }
                    else if (hit[i].collider != null && hit[i].transform.tag != "Monster")
                    {
                        if (hit[i].transform.tag == "Item")
                        {
                            ScriptItem ItemSet = hit[i].transform.gameObject.GetComponent<ScriptItem>();
                            if (ItemSet.ground)
                            {
                                ItemSet.Shotcheck();
                                hit[i].transform.gameObject.GetComponent<Collider2D>().enabled = false;
                            }
                        }
                    }
                }
                hit = Physics2D.RaycastAll(new Vector2(this.transform.position.x - 2, this.transform.position.y - 0.5f), new Vector2(4, 0), 4f);
                for (int i = 0; i < hit.Length; i++)
                {
                    if (hit[i].collider != null && hit[i].transform.tag == "Monster")
                    {
                        Scriptmon monster = hit[i].collider.GetComponent<Scriptmon>();
                        monster.Damage = DamageB;
                        monster.Pierce = Pirece;
                        monster.isAtk = true;
                    }
                    else if (hit[i].collider != null && hit[i].transform.tag != "Monster")
                    {
                        if (hit[i].transform.tag == "Item")
                        {
                            ScriptItem ItemSet = hit[i].transform.gameObject.GetComponent<ScriptItem>();
                            if (ItemSet.ground)
                            {
                                ItemSet.Shotcheck();
                                hit[i].transform.gameObject.GetComponent<Collider2D>().enabled = false;
                            }
                        }
                    }
                }
                hit = Physics2D.RaycastAll(new Vector2(this.transform.position.x - 2, this.transform.position.y + 0.5f), new Vector2(4, 0), 4f);
                for (int i = 0; i < hit.Length; i++)
                {
                    if (hit[i].collider != null && hit[i].transform.tag == "Monster")
                    {
                        Scriptmon monster = hit[i].collider.GetComponent<Scriptmon>();
                        monster.Damage = DamageB;
                        monster.Pierce = Pirece;
                        monster.isAtk = true;
                    }
                    else if (hit[i].collider != null && hit[i].transform.tag != "Monster")
                    {
                        if (hit[i].transform.tag == "Item")
                        {
                            ScriptItem ItemSet = hit[i].transform.gameObject.GetComponent<ScriptItem>();
                            if (ItemSet.ground)
                            {
                                ItemSet.Shotcheck();
                                hit[i].transform.gameObject.GetComponent<Collider2D>().enabled = false;
                            }
                        }
                    }
                }
                hit = Physics2D.RaycastAll(new Vector2(this.transform.position.x - 2, this.transform.position.y + 1.5f), new Vector2(4, 0), 4f);
                for (int i = 0; i < hit.Length; i++)
                {
                    if (hit[i].collider != null && hit[i].transform.tag == "Monster")
                    {
                        Scriptmon monster = hit[i].collider.GetComponent<Scriptmon>();
                        monster.Damage = DamageB;
                        monster.Pierce = Pirece;
                        monster.isAtk = true;
                    }
                    else if (hit[i].collider != null && hit[i].transform.tag != "Monster")
                    {
                        if (hit[i].transform.tag == "Item")
                        {
                            ScriptItem ItemSet = hit[i].transform.gameObject.GetComponent<ScriptItem>();
                            if (ItemSet.ground)
                            {
                                ItemSet.Shotcheck();
                                hit[i].transform.gameObject.GetComponent<Collider2D>().enabled = false;
                            }
                        }
                    }
                }
                // Plain version of the landing effect, then the shell is switched off.
                Effectuse.Frost = false;
                Effectuse.Spawnpoint = this.transform;
                Effectuse.UseEffect();
                this.gameObject.SetActive(false);
            }
            else if (Bullettype == Manager.Bullet_Type.Shotgun)
            {
                // Shotgun pellets call Hit() directly and stay active, so a pellet still
                // overlapping a monster hits it again next physics step and can go on to others.
                Scriptmon monster = other.gameObject.GetComponent<Scriptmon>();
                monster.Damage = DamageB;
                monster.Pierce = Pirece;
                monster.Hit();
            }
            else if (Bullettype == Manager.Bullet_Type.Laser)
            {
            }
            else
            {
                // All remaining types hand damage over through isAtk and are switched off on the
                // first live monster they touch; the lines after SetActive(false) still run in
                // this call.
                Scriptmon monster = other.gameObject.GetComponent<Scriptmon>();
                monster.Damage = DamageB;
                monster.Pierce = Pirece;
                monster.isAtk = true;
                this.gameObject.SetActive(false);
                // Fire clears frost and applies burning, the mirror of what the Frost shell does.
                if (Bullettype == Manager.Bullet_Type.Fire)
                {
                    monster.Frosttime = 0;
                    monster.Checkfrost();
                    monster.BurnSet();
                }
            }
        }
        else if (other.gameObject.tag == "Monster")
        {
            // A dead monster is ignored except by the Laser, which turns off its collider and
            // parks the bullet so the corpse no longer blocks the ray.
            if (Bullettype == Manager.Bullet_Type.Laser)
            {
                other.gameObject.GetComponent<Collider2D>().enabled = false;
                this.transform.position = new Vector2(-20, -20);
            }
        }
        else
        {
            // Any other tag resets the Laser beam visual to full length, whatever this bullet's
            // own type.
            RayLength.transform.localScale = new Vector3(-40, 4, 1);
        }
    }

    /// <summary>
    /// Leaving any collider clears busy, which lets a parked Cannon bullet resume drifting; a Laser
    /// also resets its beam to full length.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (Bullettype == Manager.Bullet_Type.Laser)
        {
            RayLength.transform.localScale = new Vector3(-40, 4, 1);
        }
        busy = false;
    }

    /// <summary>
    /// Hides whichever of the four beam visuals are still active; all four references are read
    /// whatever Bullettype is.
    /// </summary>
    public void HideRay()
    {
        if (RayStart.activeSelf)
        {
            RayStart.SetActive(false);
        }
        if (RayLength.activeSelf)
        {
            RayLength.SetActive(false);
        }
        if (BigRayStart.activeSelf)
        {
            BigRayStart.SetActive(false);
        }
        if (BigRayLength.activeSelf)
        {
            BigRayLength.SetActive(false);
        }
    }

    /// <summary>
    /// Laser hit-rate gate: clears atkdelay 0.05 s after a Laser Hit().
    /// </summary>
    IEnumerator waitatk()
    {
        yield return new WaitForSeconds(0.05f);
        atkdelay = false;
    }

    /// <summary>
    /// atkdelay blocks Hit() on both beams; cannondelay marks that a waitcannonatk is already
    /// pending.
    /// </summary>
    bool atkdelay = false, cannondelay = false;

    /// <summary>
    /// Setting cannondelay first stops Update from stacking a new wait every frame; when the 0.05 s
    /// pass both flags drop and the next Cannon frame deals damage again.
    /// </summary>
    IEnumerator waitcannonatk()
    {
        cannondelay = true;
        yield return new WaitForSeconds(0.05f);
        cannondelay = false;
        atkdelay = false;
    }
}
