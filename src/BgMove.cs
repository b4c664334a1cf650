using UnityEngine;
using System.Collections;

/// <summary>
/// The scrolling background. It sets the pace that items and monsters drift at, stops for a second
/// on a crash, stays stopped through a boss fight, times fever and shakes for the cannon.
/// </summary>
public class BgMove : MonoBehaviour
{
    /// <summary>
    /// crash is raised by whatever hits the vehicle; crash2 is true while the vehicle stands.
    /// </summary>
    public bool crash, crash2, onfever, Bossfight;
    /// <summary>
    /// Width of one background tile; it wraps back by this much once it has scrolled that far.
    /// </summary>
    public float width = 20f;
    /// <summary>
    /// The fever label, shown while fever lasts.
    /// </summary>
    public GameObject FeverText;
    float stoptime, fevertime, startx;

    void Start()
    {
        startx = transform.position.x;
    }

    void Update()
    {
        if (crash)
        {
            crash = false;
            stoptime = 1f;
        }
        if (stoptime > 0)
        {
            stoptime -= Time.deltaTime;
        }
        crash2 = stoptime > 0 || Bossfight;
        if (!crash2)
        {
            transform.Translate(Vector3.left * Time.deltaTime);
            if (transform.position.x <= startx - width)
            {
                transform.Translate(Vector3.right * width);
            }
        }
        // Fever lasts 10 seconds from when it starts.
        if (onfever)
        {
            FeverText.SetActive(true);
            fevertime += Time.deltaTime;
            if (fevertime >= 10f)
            {
                onfever = false;
                fevertime = 0;
                FeverText.SetActive(false);
            }
        }
    }

    public IEnumerator Shot()
    {
        for (int i = 0; i < 10; i++)
        {
            Vector3 shake = new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), 0);
            transform.position += shake;
            yield return null;
            transform.position -= shake;
        }
    }
}
