/*
 * Plays pooled explosion effects: UseEffect takes an "Effect" object from ObjectPool, places it at
 * Spawnpoint and picks an animation from the Frost, Shotgun and Box flags, checked in that order.
 * The chosen flag is cleared, so the next call plays the plain boom unless a flag is set again.
 * Twboom plays the plain boom at TowerBoom.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour {

	public Transform Spawnpoint;
    public Transform TowerBoom;
    public bool Frost;
    public bool Shotgun;
    public bool Box;
    public void UseEffect()
    {
        GameObject Effect = ObjectPool.instance.getPoolObject("Effect", 3);
        Effect.transform.position = Spawnpoint.position;
        Effect.SetActive(true);
        if (Frost)
        {
            Manager.instance.Effectsound(1);
            Effect.GetComponent< ExplotionControl>().Froststart();
            Frost = false;
        }

        else if (Shotgun)
        {
            // The shotgun branch plays no sound.
            Effect.GetComponent<ExplotionControl>().Shotgunstart();
            Shotgun = false;
        }
        else if (Box)
        {
            Manager.instance.Effectsound(0);
            Effect.GetComponent <ExplotionControl>().BoxBoomstart();
            Box = false;
        }
        else
        {
            Manager.instance.Effectsound(0);
            Effect.GetComponent <ExplotionControl>().Boomstart();
        }
    }

    public void Twboom() 
    {
        Manager.instance.Effectsound (0);
        GameObject Effect = ObjectPool.instance.getPoolObject("Effect", 3);
        Effect.transform.position = TowerBoom.position;
        Effect.SetActive(true);
        Effect.GetComponent <ExplotionControl>().Boomstart();
    }

}
