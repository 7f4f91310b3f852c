using UnityEngine;

public class Escape2 : MonoBehaviour {
	// The home screen's back-key state, as Quit.no is the level's; 0 once the rate canvas closes.
	public static int no;
}
