/*
 * Acts as a checkpoint: when a cart reaches it, each coaster's state goes into static data, and
 * Awake in a reloaded scene restores that state. The static fields outlast the reload, which is
 * how the save passes between scene loads. A save is keyed by MapManager.index * 20 +
 * LevelManager.CurruntLevel, so map 1, level 3 gives 23.
 */
using UnityEngine;
using System.Collections;

public class SavePoint : MonoBehaviour {

	public GameObject target;
	public GameObject origin;
	public Coaster[] coasters;
	public static SaveData[] detailes;
	public static int lvl;
	public Transform multiCam;
	private bool active = true;
	public float nextTime = 1.0f;

	public class SaveData
	{
		public Quaternion savedRotation;
		public Vector3 savedPosition;
		public int savedIndex;
	}
	void Awake()
	{
		// Restores only when the key matches. lvl is then reset to 0 on every Awake, so one save
		// is used by the next Awake of any SavePoint.
		if (lvl == (MapManager.index * 20 + LevelManager.CurruntLevel)) {
			for(int i=0;i<coasters.Length;i++){
				coasters[i].Setup(detailes[i]);
			}
			detailes = null;
			if (target != null) {
				// Toggles target, then gives origin the opposite of target's new state, so one of
				// the two is active.
				target.SetActive (!target.active);
				origin.SetActive (!target.active);
			}
			multiCam.position = coasters [0].transform.position;
			multiCam.rotation = coasters [0].transform.rotation;
		}
		lvl = 0;
	}

	void OnTriggerEnter(Collider other)
	{
		if (active && other.CompareTag ("Cart")) {
			active = false;
			StartCoroutine ("Action");
		}
	}
	IEnumerator Action()
	{
		multiCam.position = coasters [0].transform.position;
		multiCam.rotation = coasters [0].transform.rotation;
		yield return new WaitForSeconds (2);
		GameState.Pause ();
		// Waits two seconds and pauses, then saves and resumes only if the game has not already
		// failed.
		if (!Over.failed) {
			FindObjectOfType<Timer> ().time = nextTime;
			FindObjectOfType<Timer> ().available = nextTime;
			GameObject.FindGameObjectWithTag ("SavePoint").GetComponent<Animator> ().SetTrigger ("Show");
			GameObject.FindGameObjectWithTag ("continue").GetComponent<Animator> ().enabled = true;
			// Holds one SaveData per coaster, in the same order Awake later passes them to Setup,
			// so the coasters array must keep its order.
			detailes = new SaveData[coasters.Length];
			for (int i = 0; i < coasters.Length; i++) {
				detailes [i] = coasters [i].Record ();
			}
			lvl = (MapManager.index * 20 + LevelManager.CurruntLevel);
			yield return new WaitForSeconds (1);
			GameObject.FindGameObjectWithTag ("Stop").GetComponent<Animator> ().SetTrigger ("Rotate");
			GameObject.FindGameObjectWithTag ("Hit").SetActive (false);
			// Resets the shared vertical value so that User ramps it back from zero toward its
			// target once play resumes.
			User.vertical = 0;
			GameState.Play ();
		}
	}
}
