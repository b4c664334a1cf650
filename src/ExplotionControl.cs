/*
 * Runs one short explosion animation on a pooled effect object: each start method launches a
 * coroutine that sets the scale, raises an Animator bool ("Bomb", "Frost" or "Shotgun"), lowers it
 * after 0.1 seconds and deactivates the object 0.1 seconds later. The caller must activate the
 * object first, because OnEnable fetches the Animator and Unity cannot start a coroutine on an
 * inactive object.
 */
using UnityEngine;
using System.Collections;

public class ExplotionControl : MonoBehaviour {

	public Animator myAnim;
    public Camera camera;
    public Transform weaponTransform;

    void OnEnable ()
	{

		myAnim = gameObject.GetComponent <Animator>();
	}

    public void Boomstart()
    {
        StartCoroutine(Boomwait());
    }
    public void Froststart()
    {
        StartCoroutine(Frostwait());
    }
    public void Shotgunstart()
    {
        StartCoroutine(Shotgunwait());
    }

    public void BoxBoomstart()
    {
        StartCoroutine(BoxBoomwait());
    }
    IEnumerator BoxBoomwait()
    {
        // The box blast uses scale 2, half the size used by Boomwait and Frostwait.
        transform.localScale = new Vector3(2,2,2);
        myAnim.SetBool("Bomb",true);
        yield return new WaitForSeconds (0.1f);
        myAnim.SetBool("Bomb",false);
        yield return new WaitForSeconds (0.1f);
        gameObject.SetActive(false);
    }
    IEnumerator Boomwait()
    {
        transform.localScale = new Vector3(4,4,4);
        myAnim.SetBool("Bomb",true);
        yield return new WaitForSeconds (0.1f);
        myAnim.SetBool("Bomb",false);
        yield return new WaitForSeconds (0.1f);
        gameObject.SetActive(false);
    }
    IEnumerator Frostwait()
    {
        transform.localScale = new Vector3(4,4,4);
        myAnim.SetBool("Frost",true);
        yield return new WaitForSeconds (0.1f);
        myAnim.SetBool("Frost",false);
        yield return new WaitForSeconds (0.1f);
        gameObject.SetActive(false);
    }


    IEnumerator Shotgunwait()
    {
        // Points the flash from weaponTransform toward the mouse: a mouse straight above the
        // weapon gives distance (0, d) and an angle of 90 degrees.
        Vector2 mousePosition = camera.ScreenToWorldPoint(Input.mousePosition);
        Vector2 distance = mousePosition - (Vector2)weaponTransform.position;
        float angle = Mathf.Atan2(distance.y, distance.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, 0, angle);
        transform.localScale = new Vector3(1,1,1);
        myAnim.SetBool("Shotgun",true);
        yield return new WaitForSeconds (0.1f);
        myAnim.SetBool("Shotgun",false);
        yield return new WaitForSeconds (0.1f);
        gameObject.SetActive(false);
    }
}
