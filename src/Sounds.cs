/*
 * Copies the inspector AudioSources into statics in Start so any code can play them, and resets
 * Time.timeScale to 1.
 */
using UnityEngine;

public class Sounds : MonoBehaviour {

	public AudioSource tap,win,lose;
	static AudioSource tap1,win1,lose1;

	// Use this for initialization
	void Start () {
		 
		 tap1 = tap;
		 win1 = win;
		 lose1 = lose;
		 Time.timeScale = 1;
	
	}


	public static void Tap()
	{

        if (tap1 != null)
            tap1.Play();

	}
	public static void Win()
	{
		// Unlike Tap, this has no null check, so Win and Lose need a Sounds instance that has
		// already started.
		win1.Play();
	
	}
	public static void Lose()
	{
		lose1.Play();
	
	}
	
	

}
