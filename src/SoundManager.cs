/*
 * Switches background music on and off from a button image and saves the choice in the "Sound"
 * pref.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour {

    /// <summary>
    /// Mirrors the pref for other code: 1 means on, 0 means off.
    /// </summary>
    public static int no = 1;
    public Sprite off;
    Sprite on;
    Image music;
	void Start () {
        music = GetComponent<Image>();
        // The starting sprite is taken as the on image, so the scene must begin by showing it.
        on = music.sprite;
        if(!SoundState())
        {
            LoadSound();
            SoundOff();
        }
    }
	
    public static void LoadSound()
    {
        no = SoundState() ? 1 : 0;
    }
    public void FlipSound()
    {
        if (SoundState())
        {
            SoundOff();
            no = 0;
        }
        else
        {
            SoundOn();
            no = 1;
        }
        LoadSound();
        Sounds.Tap();
    }

    public  void SoundOn()
    {
        PlayerPrefs.SetInt("Sound", 0);
        // Needs an object named "BG" with an AudioSource, or this line throws.
        GameObject.Find("BG").GetComponent<AudioSource>().enabled = true;
        music.sprite = on;
        
    }
    public void SoundOff()
    {
        PlayerPrefs.SetInt("Sound", 1);
        GameObject.Find("BG").GetComponent<AudioSource>().enabled = false;
        music.sprite = off;
    }
    public static bool SoundState()
    {
        // The pref is inverted: 0, which is also the default when unset, means sound on, and 1
        // means off.
        if(PlayerPrefs.GetInt("Sound") == 0)
        {
            return true;
        }
        return false;
    }
}
