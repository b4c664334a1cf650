/*
 * Runs a gold pickup that falls to the ground and drifts left. When shot, it flies toward the
 * store, adds its amount to Status.moneyget (doubled during fever) and deactivates. If it is never
 * collected, hideItem is scheduled for ten seconds after it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gold : ScriptItem {

	// Use this for initialization
    public int Goldamount;
    public Text GoldText;
    public bool sound;
	void OnEnable () {
        sound = false;
        if (Goldamount <= 0)
        {
            // An unset or negative amount becomes 3.
            Goldamount = 3;
        }

       Invoke("hideItem", 10);

            gameObject.GetComponent<CircleCollider2D>().enabled = true;
            // Resetting ground and shot lets a re-enabled pickup fall again and ignore earlier
            // shots.
            ground = false;
            shot = false;
            pos.x = transform.position.x;
            pos.y = transform.position.y;
            pos.z = transform.position.z;
	}
	
	// Update is called once per frame
	void Update () {

        // The pickup drops 0.1 units per frame until y reaches -2.9 or ground is set.
        if (transform.position.y > -2.9f && !ground)
        {
            pos.y = transform.position.y - 0.1f;
            transform.position = pos;


        }
        else if (shot)

        {
            if (!sound)
            {
                // The flag limits the sound to one play per enable, because OnEnable clears it.
                sound = true;
                Manager.instance.Effectsound(3);
            }
            ground = true;
            // The pickup is placed 5% of the way from start to Store; once y passes 3.7 the gold
            // is counted.
            transform.position = Vector3.Lerp(start.position, Store.transform.position, 0.05f);

            if (transform.position.y > 3.7f)
            {
                if (Bg.onfever)
                {
                    // During fever, a 3-gold pickup adds 6.
                    Status.moneyget += (Goldamount * 2);
                }
                else
                {
                    Status.moneyget += Goldamount;
                }
                GoldText.text = Status.moneyget.ToString();
               gameObject.SetActive(false);
            }

        }
        else
        {
            ground = true;
        }

        if (!Bg.crash2)
        {
            // The pickup drifts left one unit per second unless Bg.crash2 is set.
            transform.Translate(Vector3.left * Time.deltaTime);

        }

        if (transform.position.x < -9.5f)
        {
            gameObject.SetActive(false);
        }

	
	}
}
