/*
 * While playing and the Sound preference is 0, sets the audio volume to 0.6 times the vertical
 * handle's value. When not playing, it zeroes the volume.
 */
using UnityEngine;

public class VolumeControl : MonoBehaviour {

	AudioSource asc;
	Handle h;
	void Start()
	{
		asc = GetComponent<AudioSource> ();
		h = GameObject.Find ("Vertical").transform.GetChild (2).GetComponent<Handle> ();
	}
	void Update()
	{
		if (GameState.isPlaying ()) {
			if (PlayerPrefs.GetInt ("Sound") == 0){
				asc.volume = h.value * 0.6f;
			}
		} else {
			asc.volume=0;
		}
	}
}
