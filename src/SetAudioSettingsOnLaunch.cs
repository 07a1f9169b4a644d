/*
 * Reads saved SFX and background volumes from PlayerPrefs, using 0 when a key is missing, keeps
 * them in Define and applies them to the mixer's exposed parameters of the same names.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SetAudioSettingsOnLaunch : MonoBehaviour
{
    public AudioMixer MasterMixer;


    public void Start()
    {
        Define.SFX_VolumeLevel = PlayerPrefs.HasKey("SFX_Vol") ? PlayerPrefs.GetFloat("SFX_Vol") : 0f;
        Define.BG_VolumeLevel = PlayerPrefs.HasKey("Background_Vol") ? PlayerPrefs.GetFloat("Background_Vol") : 0f;
        
        MasterMixer.SetFloat("SFX_Vol", Define.SFX_VolumeLevel);
        MasterMixer.SetFloat("Background_Vol", Define.BG_VolumeLevel);
    }
}
