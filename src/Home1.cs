/*
 * Hides the Splash object a tenth of a second after the scene starts, through a coroutine launched
 * from Start.
 */
using UnityEngine;
using System.Collections;

public class Home1 : MonoBehaviour {

	public GameObject city;
	public GameObject track;
	public GameObject Splash;
	public Follow fps;

	IEnumerator Load()
	{
		yield return new WaitForSeconds(0.1f);
		Splash.SetActive (false);
	}
	void Start()
	{
		StartCoroutine ("Load");
	}

}
