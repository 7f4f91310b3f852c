using UnityEngine;

public class Map : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	// Back key returns to the Home scene.
	if (Input.GetKeyDown(KeyCode.Escape))
		{
			map();
		}
	
	}

	public void map()
	{
		Application.LoadLevel("Home");

	}
}
