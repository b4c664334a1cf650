/*
 * Clears what it touches for about a second after activation: grounded items get Shotcheck, and
 * monsters not marked Dead are driven to HP 0.
 */
using UnityEngine;
using System.Collections;

public class Clearmonster : MonoBehaviour
{

    void Update()
    {
        // A coroutine starts every frame; the first to finish deactivates the object, which stops
        // the rest.
        StartCoroutine(wait());
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if(other.gameObject.tag == "Item")
        {
            ScriptItem item = other.transform.gameObject.GetComponent<ScriptItem>();
            if (item.ground)
            {
                item.Shotcheck();
                // Disabling the collider keeps later stay calls from handling the same object
                // again.
                other.transform.gameObject.GetComponent<Collider2D>().enabled = false;
            }
        }else if(other.gameObject.tag == "Monster" && !other.gameObject.GetComponent<Scriptmon>().Dead)
        {
            Scriptmon monster = other.gameObject.GetComponent<Scriptmon>();
            monster.Damage = monster.HP;
            monster.Pierce = 999.0F;
            monster.isAtk = true;
            monster.HP = 0;
            other.gameObject.GetComponent<Collider2D>().enabled = false;
        }
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(1);
        gameObject.SetActive(false);
    }
}
