/*
 * When a cart enters, knocks down every coaster in the scene and ends the game.
 */
using UnityEngine;

public class Stop : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Cart")) {
			Coaster[] cs = FindObjectsOfType<Coaster> ();
			foreach (Coaster c in cs)
				c.KnockDown();
			Over.me.gameOver ();
		}
	}
}
