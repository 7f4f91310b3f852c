/*
 * Turns the object into a ragdoll on the first Die call only: the animation stops, the child
 * capsule colliders switch on, and rigidbodies are added.
 */
using UnityEngine;

public class RagDoll : MonoBehaviour {

	private bool over = false;
	public int noofpeople;

	public void Die()
	{
		if (!over) {
			over = true;
			GetComponent<BoxCollider> ().isTrigger = false;
			transform.GetChild (0).GetChild (0).GetComponent<Animator> ().enabled = false;
			CapsuleCollider[] all = GetComponentsInChildren<CapsuleCollider> ();
			foreach (CapsuleCollider col in all) {
				col.enabled = true;
			}
			if (name != "Engine")
				gameObject.AddComponent<Rigidbody> ();
			// The first noofpeople of up to three children each get a rigidbody and move to the
			// parent, so they fall apart separately.
			Transform[] models = { transform.GetChild (0), null, null };
			if (transform.childCount > 1)
				models [1] = transform.GetChild (1);
			if (transform.childCount > 2)
				models [2] = transform.GetChild (2);
			for(int i=0;i<noofpeople;i++)
			{
				models [i].gameObject.AddComponent<Rigidbody> ();
				models [i].SetParent (transform.parent);
			}
		}
	}
}
