/*
 * Flies a pooled bullet along its own right axis at 15 units per second while turning it 25
 * degrees per second, so its path curves; it deactivates after 2 seconds, or after sending getdam
 * to SendDam's HPManager when it touches a "Tank" collider.
 */
using UnityEngine;

public class MonsterShot : MonoBehaviour
{
    public bool busy = false;
    public float getdam = 0f;
    public Sprite use;
    public GameObject carpos;
    public GameObject SendDam;
    void OnEnable()
    {
        Invoke("hideBullet", 2f);
    }

    void OnDisable()
    {
        // Cancels the pending hideBullet, so the next activation starts with only its own 2-second
        // timer.
        CancelInvoke();
    }

    void Update()
    {
        transform.Translate(Vector3.right * Time.deltaTime * 15f);
        transform.Rotate(new Vector3(0f, 0f, 25f * Time.deltaTime));
    }

    public void hideBullet()
    {
        gameObject.SetActive(false);

    }

    //身體碰撞有關
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Tank")
        {
            SendDam.GetComponent<HPManager>().DamageIncome(getdam);
            gameObject.SetActive(false);
        }
    }

}
