/*
 * Aims a weapon at the mouse pointer and, while the left button is held, fires pooled bullets
 * configured by bullettype, paying the current hero's MP. Each fixed step first turns
 * weaponTransform and the Tag marker toward the pointer, then tries to fire when neither busy nor
 * stun is set, the game is Playing and MP covers BulletUse. On the projectile branch busy is set
 * on each shot and cleared by wait() after cooldownB, and stunwork() blocks firing for one second
 * through stun. When a held press on the aiming area can't fire for lack of MP, the Nobullet
 * object is shown instead.
 */
using UnityEngine;
using System.Collections;

public class BulletManager : MonoBehaviour
{
    /// <summary>
    /// busy blocks firing until a cooldown clears it; lockgun freezes only the aiming, and stun
    /// blocks firing while stunwait runs.
    /// </summary>
    public bool busy, lockgun, checktest, stun;
    /// <summary>
    /// Seconds between shots on the projectile branch; Laser and Cannon bullets get it as their CD
    /// instead.
    /// </summary>
    public float cooldownB = 0.35F;
    public EffectManager Effectuse;
    public GameObject GunPos, Status, MainHPMP, Tag, Nobullet;
    public Camera camera;
    public int charge;
    public Transform weaponTransform, startP;
    /// <summary>
    /// Copied into each bullet's DamageB, as Pirece is copied into its Pirece.
    /// </summary>
    public float getdam;
    public float Pirece;
    public Sprite use;
    public Manager.Bullet_Type bullettype;
    void Start()
    {
        stun = false;
        lockgun = false;
        busy = false;
    }
    void FixedUpdate()
    {
        // The pointer is converted once for each component and only x and y are kept, so aiming
        // stays in the 2D plane.
        Vector2 mousePosition = new Vector2(camera.ScreenToWorldPoint(Input.mousePosition).x, camera.ScreenToWorldPoint(Input.mousePosition).y);
        Vector2 direction = mousePosition - (Vector2)weaponTransform.position;
        // Atan2 gives degrees from -180 to 180, counterclockwise from +x: a direction of (0, 2)
        // gives 90 and (-1, 0) gives 180.
        float ang = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        // A pointer in the left quarter of the screen (x at most 480 on a 1920-wide screen)
        // neither aims nor fires. lockgun stops only this block; the fire code below doesn't read
        // it and still uses the fresh ang.
        if (Input.mousePosition.x > Screen.width * 0.25F && !lockgun)
        {
            weaponTransform.rotation = Quaternion.Euler(0, 0, ang);
            Tag.transform.position = mousePosition;
            // The held state, not the press or release of a frame, since a frame may run no
            // fixed step or several.
            if (Input.GetMouseButton(0))
            {
                Tag.SetActive(true);
            }
            else
            {
                Tag.SetActive(false);
            }
        }
        // Both flags also gate the Nobullet update below, so while either is set the indicator
        // keeps its last state.
        if (!busy && !stun)
        {
            if (Manager.instance.Gamestatus == Manager.Player_Status.Playing)
            {
                if (Input.GetMouseButton(0))
                {
                    // MP equal to BulletUse is enough: with MP 5 and BulletUse 5 the shot fires
                    // and the projectile branch leaves MP at 0.
                    if (Input.mousePosition.x > Screen.width * 0.25F && (Status.GetComponent<PlayerStatus>().choose[MainHPMP.GetComponent<HPManager>().num].PlayerMp >= Status.GetComponent<PlayerStatus>().choose[MainHPMP.GetComponent<HPManager>().num].BulletUse))
                    {
                        if (bullettype == Manager.Bullet_Type.Laser)
                        {
                            busy = true;
                            GameObject bullet = ObjectPool.instance.getPoolObject("Bullet", 0);
                            bullet.GetComponent<Bullet>().Charge = 1;
                            // The beam bullet is placed at (-20, -20) rather than at GunPos, and
                            // its RayStart child begins at zero scale.
                            bullet.transform.position = new Vector2(-20F, -20F);
                            bullet.GetComponent<Bullet>().DamageB = getdam;
                            bullet.GetComponent<SpriteRenderer>().sprite = use;
                            bullet.GetComponent<Bullet>().Bullettype = bullettype;
                            bullet.SetActive(true);
                            bullet.GetComponent<Bullet>().RayStart.SetActive(true);
                            bullet.GetComponent<Bullet>().RayStart.transform.localScale = new Vector3(0, 0, 0);
                            bullet.GetComponent<Bullet>().busy = false;
                            bullet.GetComponent<Bullet>().Pirece = Pirece;
                            bullet.GetComponent<Bullet>().CD = cooldownB;
                        }
                        else if (bullettype == Manager.Bullet_Type.Cannon)
                        {
                            busy = true;
                            GameObject bullet = ObjectPool.instance.getPoolObject("Bullet", 0);
                            bullet.GetComponent<Bullet>().Charge = 1;
                            bullet.transform.position = new Vector2(-20F, -20F);
                            bullet.GetComponent<Bullet>().DamageB = getdam;
                            bullet.GetComponent<SpriteRenderer>().sprite = use;
                            bullet.GetComponent<Bullet>().Bullettype = bullettype;
                            bullet.SetActive(true);
                            // Cannon differs from Laser only in showing BigRayStart instead of
                            // RayStart.
                            bullet.GetComponent<Bullet>().BigRayStart.SetActive(true);
                            bullet.GetComponent<Bullet>().BigRayStart.transform.localScale = new Vector3(0, 0, 0);
                            bullet.GetComponent<Bullet>().busy = false;
                            bullet.GetComponent<Bullet>().Pirece = Pirece;
                            bullet.GetComponent<Bullet>().CD = cooldownB;
                        }
                        else
                        {
                            // MP is paid once per trigger, so Shotgun's four bullets together cost
                            // one BulletUse.
                            Status.GetComponent<PlayerStatus>().choose[MainHPMP.GetComponent<HPManager>().num].PlayerMp -= Status.GetComponent<PlayerStatus>().choose[MainHPMP.GetComponent<HPManager>().num].BulletUse;
                            busy = true;
                            GameObject bullet = ObjectPool.instance.getPoolObject("Bullet", 0);
                            bullet.transform.position = GunPos.transform.position;
                            bullet.GetComponent<Bullet>().Pirece = Pirece;
                            if (bullettype == Manager.Bullet_Type.Fire)
                            {
                                Manager.instance.Bulletsound(5);
                                bullet.transform.localScale = new Vector3(1F, 1F, 1F);
                                // Subtracting a value from -15 to 15 spreads the shot anywhere
                                // from ang - 15 to ang + 15: with ang 30 it leaves between 15 and
                                // 45 degrees. Missile below does the same with 20.
                                bullet.transform.rotation = Quaternion.Euler(0, 0, ang - (Random.Range(-15F, 15F)));
                            }
                            else if (bullettype == Manager.Bullet_Type.Machinegun)
                            {
                                Manager.instance.Bulletsound(4);
                                bullet.transform.localScale = new Vector3(0.8F, 0.8F, 0.8F);
                                bullet.transform.rotation = Quaternion.Euler(0, 0, ang);
                            }
                            else if (bullettype == Manager.Bullet_Type.Missile)
                            {
                                Manager.instance.Bulletsound(6);
                                bullet.transform.localScale = new Vector3(0.6F, 0.6F, 0.6F);
                                bullet.transform.rotation = Quaternion.Euler(0, 0, ang - (Random.Range(-20F, 20F)));
                            }
                            else if (bullettype == Manager.Bullet_Type.Explode)
                            {
                                Manager.instance.Bulletsound(2);
                                bullet.transform.localScale = new Vector3(0.7F, 0.7F, 0.7F);
                                bullet.transform.rotation = Quaternion.Euler(0, 0, ang);
                            }
                            else if (bullettype == Manager.Bullet_Type.Frost)
                            {
                                Manager.instance.Bulletsound(7);
                                bullet.transform.localScale = new Vector3(0.7F, 0.7F, 0.7F);
                                bullet.transform.rotation = Quaternion.Euler(0, 0, ang);
                            }
                            else if (bullettype == Manager.Bullet_Type.Shotgun)
                            {
                                Manager.instance.Bulletsound(3);
                                // Shotgun fans four bullets at +15, +5, -5 and -15 degrees. This
                                // bullet is the +15 one and gets its shared fields after this chain. The
                                // other three are set up fully here with Charge 0.
                                Effectuse.Shotgun = true;
                                // The shotgun effect is spawned at startP, not at GunPos where the
                                // bullets start.
                                Effectuse.Spawnpoint = startP;
                                Effectuse.UseEffect();
                                bullet.transform.localScale = new Vector3(0.8F, 0.8F, 0.8F);
                                bullet.transform.rotation = Quaternion.Euler(0, 0, ang + 15F);
                                GameObject newbullet = ObjectPool.instance.getPoolObject("Bullet", 0);
                                newbullet.GetComponent<Bullet>().Charge = 0;
                                newbullet.transform.position = GunPos.transform.position;
                                newbullet.GetComponent<Bullet>().DamageB = getdam;
                                newbullet.GetComponent<Bullet>().Pirece = Pirece;
                                newbullet.GetComponent<SpriteRenderer>().sprite = use;
                                newbullet.GetComponent<Bullet>().Bullettype = bullettype;
                                newbullet.SetActive(true);
                                newbullet.transform.localScale = new Vector3(0.8F, 0.8F, 0.8F);
                                newbullet.transform.position = GunPos.transform.position;
                                newbullet.transform.rotation = Quaternion.Euler(0, 0, ang + 5F);
                                GameObject newbullet2 = ObjectPool.instance.getPoolObject("Bullet", 0);
                                newbullet2.GetComponent<Bullet>().Charge = 0;
                                newbullet2.transform.position = GunPos.transform.position;
                                newbullet2.GetComponent<Bullet>().DamageB = getdam;
                                newbullet2.GetComponent<Bullet>().Pirece = Pirece;
                                newbullet2.GetComponent<SpriteRenderer>().sprite = use;
                                newbullet2.GetComponent<Bullet>().Bullettype = bullettype;
                                newbullet2.SetActive(true);
                                newbullet2.transform.localScale = new Vector3(0.8F, 0.8F, 0.8F);
                                newbullet2.transform.position = GunPos.transform.position;
                                newbullet2.transform.rotation = Quaternion.Euler(0, 0, ang - 5F);
                                GameObject newbullet3 = ObjectPool.instance.getPoolObject("Bullet", 0);
                                newbullet3.GetComponent<Bullet>().Charge = 0;
                                newbullet3.transform.position = GunPos.transform.position;
                                newbullet3.GetComponent<Bullet>().DamageB = getdam;
                                newbullet3.GetComponent<Bullet>().Pirece = Pirece;
                                newbullet3.GetComponent<SpriteRenderer>().sprite = use;
                                newbullet3.GetComponent<Bullet>().Bullettype = bullettype;
                                newbullet3.SetActive(true);
                                newbullet3.transform.localScale = new Vector3(0.8F, 0.8F, 0.8F);
                                newbullet3.transform.position = GunPos.transform.position;
                                newbullet3.transform.rotation = Quaternion.Euler(0, 0, ang - 15F);
                            }
                            else
                            {
                                Manager.instance.Bulletsound(0);
                                bullet.transform.localScale = new Vector3(0.4F, 0.4F, 0.4F);
                                bullet.transform.rotation = Quaternion.Euler(0, 0, ang);
                            }
                            // These shared fields are set for every projectile type, and SetActive
                            // comes last, after sprite, damage and type are in place.
                            bullet.GetComponent<Bullet>().Pirece = Pirece;
                            bullet.GetComponent<Bullet>().DamageB = getdam;
                            bullet.GetComponent<SpriteRenderer>().sprite = use;
                            bullet.GetComponent<Bullet>().Bullettype = bullettype;
                            bullet.SetActive(true);
                            // At a 0.02 s fixed step, a cooldownB of 0.35 keeps busy set for about
                            // 17 or 18 steps before the next shot.
                            StartCoroutine(wait());
                        }
                        // Returning here skips the Nobullet block, so a shot leaves the indicator
                        // as it was.
                        return;
                    }
                }
                // Reached when the button is up, the pointer is in the left quarter, or MP is
                // short; only the last case, with the button held on the aiming area, turns
                // Nobullet on. activeSelf is checked to skip redundant SetActive calls.
                if (Input.GetMouseButton(0) && Input.mousePosition.x > Screen.width * 0.25F)
                {
                    if (!Nobullet.activeSelf)
                    {
                        Nobullet.SetActive(true);
                    }
                }
                else if (Nobullet.activeSelf)
                {
                    Nobullet.SetActive(false);
                }
            }
        }
    }
    public void stunwork()
    {
        // Each call starts its own one-second stunwait.
        StartCoroutine(stunwait());
    }
    IEnumerator wait()
    {
        // Laser and Cannon wait a fixed second here; all other types wait cooldownB.
        if (bullettype != Manager.Bullet_Type.Laser && bullettype != Manager.Bullet_Type.Cannon)
        {
            yield return new WaitForSeconds(cooldownB);
        }
        else
        {
            yield return new WaitForSeconds(1);
        }
        busy = false;
    }
    /// <summary>
    /// Calls can overlap: the earliest coroutine to finish clears stun, even if a later one started
    /// less than a second ago.
    /// </summary>
    IEnumerator stunwait()
    {
        stun = true;
        yield return new WaitForSeconds(1);
        stun = false;
    }
}
