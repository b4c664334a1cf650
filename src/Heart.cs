/*
 * Runs a heart pickup that moves like the gold pickup. When shot and carried above y 3.7, it heals
 * through Hpset by heal and deactivates. If it is never collected, it hides twenty seconds after
 * being enabled.
 */
using UnityEngine;

public class Heart : ScriptItem {

    public HPManager Hpset;
    public float heal;
	// Use this for initialization
	void OnEnable () {
       Invoke("hideItem", 20);

        gameObject.GetComponent<CircleCollider2D>().enabled = true;
        ground = false;
        shot = false;
        pos.x = transform.position.x;
        pos.y = transform.position.y;
        pos.z = transform.position.z;
	}
	
	// Update is called once per frame
	void Update () {

        // While above -2.9 and not grounded, the heart drops 0.1 per frame; the final else marks
        // it grounded once it lands or stops.
        if (transform.position.y > -2.9f && !ground)
        {
            pos.y = transform.position.y - 0.1f;
            transform.position = pos;


        }

        else if (shot)
        {
            // Setting ground here stops the fall branch from running again after the heart is
            // shot.
            ground = true;
            transform.position = Vector3.Lerp(start.position, Store.transform.position, 0.05f);
            if (transform.position.y > 3.7f)
            {
                Hpset.Heal(heal);
                gameObject.SetActive(false);
            }
        }
        else
        {
            ground = true;
        }

        if (!Bg.crash2)
        {
            transform.Translate(Vector3.left * Time.deltaTime);

        }

        // Past x -9.5 the heart leaves play and is deactivated.
        if (transform.position.x < -9.5f)
        {
            gameObject.SetActive(false);
        }

	
	}
}
