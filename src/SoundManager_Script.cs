/*
 * Keeps one audio manager alive across scene loads and plays sounds through its child AudioSources
 * by index: child 0 plays music, child 2 button clicks, and child 3 level fail or complete clips.
 * The sliders change the global listener volume and the music volume and save each in PlayerPrefs.
 * The set_ methods apply a given value to both the audio and the slider without saving it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager_Script : MonoBehaviour
{
    public static SoundManager_Script _instance;

    public Slider volumeSilder;
    public Slider musicSilder;
    public AudioClip mmSound;
    public AudioClip gpSound;
    public AudioClip buttonClick;
    public AudioClip levelFail;
    public AudioClip levelComplete;

    //on scene start execute when the game object is first initializer execute on play mood.
    void Awake()
    {
        // A newer instance replaces the old one: the previous manager's whole GameObject is
        // destroyed and this one becomes _instance.
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(_instance.gameObject);
            _instance = this;
        }
        DontDestroyOnLoad(gameObject);
    }
    public void changeVolume()
    {
        // AudioListener.volume is global, so this slider scales every sound in the game, not only
        // this manager's sources.
        AudioListener.volume = volumeSilder.value;
        PlayerPrefs.SetFloat("savedVolume", volumeSilder.value);

    }
    public void changeMusic_Vol()
    {
        transform.GetChild(0).GetComponent<AudioSource>().volume = musicSilder.value;
        PlayerPrefs.SetFloat("savedMusicVolume", musicSilder.value);
    }
    public void set_AudioListinerVolume(float temp)
    {
        AudioListener.volume = temp;
        volumeSilder.value = temp;
    }
    public void set_AudioListinerMusic(float temp)
    {
        transform.GetChild(0).GetComponent<AudioSource>().volume = temp;
        musicSilder.value = temp;
    }
    public void playMusic_Sound(AudioClip temp)
    {
        transform.GetChild(0).GetComponent<AudioSource>().clip = temp;
        transform.GetChild(0).GetComponent<AudioSource>().Play();
    }
    public void gp_Sound_Stop()
    {
        transform.GetChild(0).GetComponent<AudioSource>().Stop();
    }
    public void gp_Sound_Resume()
    {
        // Play after Stop starts the clip from its beginning rather than where it stopped.
        transform.GetChild(0).GetComponent<AudioSource>().Play();
    }
    public void buttonClickSound()
    {
        transform.GetChild(2).GetComponent<AudioSource>().clip = buttonClick;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }
    public void levelFail_Or_CompleteSound(AudioClip temp)
    {
        transform.GetChild(3).GetComponent<AudioSource>().clip = temp;
        transform.GetChild(3).GetComponent<AudioSource>().Play();
    }
    public void Stop_levelFail_Or_CompleteSound()
    {
        transform.GetChild(3).GetComponent<AudioSource>().Stop();
    }

}
