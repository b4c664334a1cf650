/*
 * Binds an options screen to the shared Manager singleton: two sliders set background and effect
 * volume, and two checkmark objects show and toggle mute. Start loads the stored values into the
 * UI. From then on, Update treats the slider values as the source of truth, writing them to
 * Manager and pushing volume and mute onto the four audio sources each frame. Effect settings
 * drive the effect, damage and gun sources together.
 */
using UnityEngine;
using UnityEngine.UI;
public class Optionsetting : MonoBehaviour {

    public Slider BGM, Effect;
    public GameObject bgmcheck, effectcheck;
   

    // Use this for initialization
    void Start () {
        // Unity runs this before the first Update, which copies slider values back into Manager.
        // Without it, the sliders' default values would overwrite the stored volumes.
        BGM.value = Manager.instance.SetvolumeBG;
        Effect.value = Manager.instance.SetvolumeEffect;
        Manager.instance.BGMaudio.mute = Manager.instance.muteBGM;
        Manager.instance.Effectaudio.mute = Manager.instance.muteEffect;
        Manager.instance.Damageaudio.mute = Manager.instance.muteEffect;
        Manager.instance.Gunaudio.mute = Manager.instance.muteEffect;
        // Changes the checkmark only when it disagrees with the flag, so it ends up active exactly
        // when the channel is muted.
        if (Manager.instance.muteBGM == true && bgmcheck.activeSelf == false)
        {
            bgmcheck.SetActive(true);
        }
        else if (Manager.instance.muteBGM == false && bgmcheck.activeSelf == true)
        {
            bgmcheck.SetActive(false);
        }

        if (Manager.instance.muteEffect == true && effectcheck.activeSelf == false)
        {
            effectcheck.SetActive(true);
        }
        else if (Manager.instance.muteEffect == false && effectcheck.activeSelf == true)
        {
            effectcheck.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
        Manager.instance.SetvolumeBG = BGM.value;
        Manager.instance.SetvolumeEffect = Effect.value;
         Manager.instance.Effectaudio.mute = Manager.instance.muteEffect;
        Manager.instance.Damageaudio.mute = Manager.instance.muteEffect;
        Manager.instance.Gunaudio.mute = Manager.instance.muteEffect;
        Manager.instance.BGMaudio.mute = Manager.instance.muteBGM;
         Manager.instance.BGMaudio.volume = Manager.instance.SetvolumeBG;
        Manager.instance.Effectaudio.volume = Manager.instance.SetvolumeEffect;
        Manager.instance.Damageaudio.volume = Manager.instance.SetvolumeEffect;
        Manager.instance.Gunaudio.volume = Manager.instance.SetvolumeEffect;
    }

    public void BGMClick()
    {
        // The checkmark's current state decides the direction and the flag is set to match, e.g. a
        // hidden mark becomes shown and muteBGM becomes true.
        if (bgmcheck.activeSelf == false)
        {
            bgmcheck.SetActive(true);
            Manager.instance.muteBGM = true;
        }
        else if (bgmcheck.activeSelf == true)
        {
            bgmcheck.SetActive(false);
            Manager.instance.muteBGM = false;
        }
    }

    public void EffectClick()
    {
        if (effectcheck.activeSelf == false)
        {
            effectcheck.SetActive(true);
            Manager.instance.muteEffect = true;

        }
        else if (effectcheck.activeSelf == true)
        {
            effectcheck.SetActive(false);
            Manager.instance.muteEffect = false;
        }
    }

    /// <summary>
    /// Sets both volumes to 1 and mirrors them into the sliders, so the next Update keeps them
    /// instead of reading old slider values.
    /// </summary>
    public void resetdefault()
    {
        Manager.instance.SetvolumeBG = 1.0f;
        Manager.instance.SetvolumeEffect = 1.0f;
        Manager.instance.Effectaudio.mute = false;
        Manager.instance.BGMaudio.mute = false;
        Manager.instance.BGMaudio.mute = Manager.instance.muteBGM;
        Manager.instance.Effectaudio.mute = Manager.instance.muteEffect;
        Manager.instance.Damageaudio.mute = Manager.instance.muteEffect;
        Manager.instance.Gunaudio.mute = Manager.instance.muteEffect;
        Effect.value = Manager.instance.SetvolumeEffect;
        BGM.value = Manager.instance.SetvolumeBG;
        // Unmutes only when the flag and the checkmark are both on. The audio sources pick up the
        // cleared flag on the next Update.
        if(Manager.instance.muteBGM==true && bgmcheck.activeSelf == true)
        {
            bgmcheck.SetActive(false);
            Manager.instance.muteBGM = false;
        }
        if(Manager.instance.muteEffect==true && effectcheck.activeSelf == true)
        {
            effectcheck.SetActive(false);
            Manager.instance.muteEffect = false;
        }
    }
}
