/*
 * Moves a diamond pickup: it falls 0.1 per frame until y reaches -2.9, and after landing, if it
 * has been shot, it plays a sound, heads for Store and, above y 3.7, adds Diamondamount to
 * Status.diamondget and deactivates. It drifts left while Bg.crash2 is false and deactivates past
 * x -9.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class Diamond : ScriptItem
{

    public int Diamondamount = 1;
    public Text DiamondText;
    public bool sound;
    /// <summary>
    /// Resets the flags set during play, so a re-enabled diamond falls and waits to be shot again,
    /// and hideItem is scheduled 10 seconds after each enable.
    /// </summary>
    void OnEnable()
    {
        sound = false;
        Invoke("hideItem", 10f);
        gameObject.GetComponent<CircleCollider2D>().enabled = true;
        ground = false;

        shot = false;

        pos.x = transform.position.x;
        pos.y = transform.position.y;
        pos.z = transform.position.z;


    }
    void Update ()
    {

        if (transform.position.y > -2.9f && !ground)
        {
            pos.y = transform.position.y - 0.1f;

            transform.position = pos;
        }
        else
        {

            if (shot)
            {
                if (!sound) 
                {
                    sound = true;
                    Manager.instance.Effectsound (3);
                }
                ground = true;

                   // Each frame the position is set 5% of the way from start to Store.
                   transform.position = Vector3.Lerp(start.position, Store.transform.position, 0.05f);
                   if (transform.position.y > 3.7f)
                   {

                       Status.diamondget += Diamondamount;
                       DiamondText.text = Status.diamondget.ToString();
                       gameObject.SetActive(false);

                   }
              
            }
            else
            {
                ground = true;
            }
        }


        if (!Bg.crash2)
        {
            transform.Translate(Vector3.left * Time.deltaTime);

        }

        if (transform.position.x < -9.5f)
        {
            gameObject.SetActive(false);
        }
    }
}
