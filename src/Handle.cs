using UnityEngine;

public class Handle : MonoBehaviour {

	/// <summary>
	/// Where the player has put the lever: the vertical (speed) lever runs from 0 at the bottom to 1
	/// at the top, the horizontal (switch) lever from -1 to 1, 0 being straight on.
	/// </summary>
	public float value;

	/// <summary>
	/// The lever falls back to rest.
	/// </summary>
	public void Drop()
	{
		value = 0;
	}
}
