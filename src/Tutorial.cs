/*
 * Runs a tutorial in steps. Play resumes once the vertical handle is pushed near full, and a cart
 * entering the trigger pauses play again. Play then resumes once the handle is pulled near zero.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {


	public GameObject[] list;
	private int index = 0;
	public Handle vertical;
	public Handle horizontal;
	public ShowMessage Freez1;
	// Use this for initialization
	void Start () {
		list [0].SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
		// Index 1 and index 3 have no case: at 1 the tutorial waits for the cart trigger, and at 3
		// it is finished.
		switch (index) {
		case 0:
			if(vertical.value>=0.98f)
			{
				list[0].SetActive(false);
				index++;
				Freez1.gameObject.SetActive(true);
				GameState.Play();
				vertical.Drop();
			}
			break;
		case 2:
			if(vertical.value<=0.02f)
			{
				list[1].SetActive(false);
				Freez1.gameObject.SetActive(true);
				GameState.Play();
				vertical.Drop();
				index++;
			}
			break;
		}
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Cart")) {
			// Jumps straight to step 2 whatever the current step, so the second prompt shows on
			// every cart entry.
			index = 2;
			list[1].SetActive(true);
			Freez1.turnOff();
			GameState.Pause();
		}
	}
}
