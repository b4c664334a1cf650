/*
 * Drives a simulated loading gauge: the wait coroutine raises load by one after a random 0.25 to
 * 0.7 seconds while load is below maxload, and each frame loadcheck climbs toward load by a random
 * 0.2 to 0.4 without passing it. When loadcheck passes 7.9, waithide hides the loading screen,
 * then sets monsterspawn.start and disables this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameplayStart : MonoBehaviour {

    public ObjectPool pool;
    public float load;
    public float maxload;
    public float loadcheck;
    public MonManeger monsterspawn;
    public GameObject loadscene;
    public Transform loadguage;
    bool busy;

    void Start()
    {
        load = 1;
        loadcheck = 0;

        maxload = 8;
        busy = false;
    }

    void Update()
    {


        if (loadcheck < load)
        {
            loadcheck+= Random.Range(0.2f, 0.4f);  ///7번 wait하는게 아니라 랜덤으로 빨라지기도 느려지기도한다.
            if (loadcheck > load)
            {
                loadcheck = load;
            }
        }
        // The gauge width is the fraction filled; loadcheck 4 of maxload 8 gives an x scale of
        // 0.5.
        loadguage.localScale = new Vector3(loadcheck / maxload, 1, 1);
        

        if (loadcheck > 7.9f)
        {
            StartCoroutine(waithide());
        }
        else if(load > 0 && !busy && load < maxload)
        {
            StartCoroutine(wait());
        }
    }

    IEnumerator wait()
    {
        busy = true;
        yield return new WaitForSeconds(Random.Range(0.25f,0.7f));
        load++;
        busy = false;
    }
    IEnumerator waithide()
    {
        busy = true;
        yield return new WaitForSeconds(2f);
        loadscene.SetActive(false);
        yield return new WaitForSeconds(2.5f);
        monsterspawn.start = true;
        gameObject.SetActive(false);
        busy = false;
    }


}
