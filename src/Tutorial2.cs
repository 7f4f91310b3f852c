using UnityEngine;

public class Tutorial2 : MonoBehaviour {

	public GameObject[] list;
	public Handle horizontal;
	public ShowMessage Freez1;
	private bool done = false;

	void Start () {
		list [0].SetActive (true);
	}

	void Update () {
		// Waits for the switch handle to reach either end, then play starts and the handle is
		// dropped back.
		if (!done && (horizontal.value <= -0.98f || horizontal.value >= 0.98f)) {
			done = true;
			list [0].SetActive (false);
			Freez1.gameObject.SetActive (true);
			GameState.Play ();
			horizontal.Drop ();
		}
	}
}
