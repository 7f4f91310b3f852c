/*
 * On the first cart entry only, fires the player animator's Rotate trigger and calls Look on the
 * scene's ChangeCamera.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	private bool active = true;

	void OnTriggerEnter(Collider other)
	{
		if (active && other.CompareTag ("Cart")) {
			active = false;
			GameObject.FindGameObjectWithTag ("Player").GetComponent<Animator>().SetTrigger("Rotate");
			FindObjectOfType<ChangeCamera> ().Look ();
		}
	}
}
