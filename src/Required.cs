/*
 * When a cart enters, ends the game unless the player's speed is between MinVertical and
 * MaxVertical, inclusive.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;

public class Required : MonoBehaviour {

	public Transform send;
	public float MinVertical = -1.0f;
	public float MaxVertical = 2.0f;

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Cart")) {
			if (User.speed >= MinVertical && User.speed <= MaxVertical)
				return;
			// Before the game-over call, passes send's position to every coaster and switches off
			// the follow camera.
			Coaster[] cs = FindObjectsOfType<Coaster> ();
			foreach (Coaster c in cs)
				c.SetDostance (send.position);
			FindObjectOfType<AutoCam> ().enabled = false;
			Over.me.gameOver ();
		}
	}
}
