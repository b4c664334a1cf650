/*
 * Each frame aims from MonPos toward HeroPos; when Atk is set, it clears the flag and fires one
 * bullet from the "MonsterBullet" pool at index 2, copying position, scale, sprite and DamageIn
 * onto it before activating it.
 */
using UnityEngine;

public class MonsterBullet : MonoBehaviour
{
    public bool busy = false;
    public bool Atk = false;
    public float DamageIn = 0f;
    public Transform HeroPos;
    public Transform MonPos;
    public Sprite Picture;
    public Camera camera;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 direction = HeroPos.position - MonPos.position;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        if (Atk == true)
        {
            Atk = false;
            GameObject bulletObject = ObjectPool.instance.getPoolObject("MonsterBullet", 2);

            bulletObject.transform.position = this.MonPos.transform.position;
            // Subtracting a random offset spreads shots up to 20 degrees either side of the aim,
            // so an aim of 90 gives 70 to 110.
            bulletObject.transform.rotation = Quaternion.Euler(0f, 0f, angle - UnityEngine.Random.Range(-20f, 20f));
            bulletObject.transform.localScale = this.MonPos.localScale;
            bulletObject.GetComponent<SpriteRenderer>().sprite = Picture;
            bulletObject.GetComponent<MonsterShot>().getdam = DamageIn;
            bulletObject.SetActive(true);
        }
    }
}
