/*
 * Loads scenes by name: Load defaults to Map, and gotolevel always loads SelectLevel.
 */
using UnityEngine;

public class Home : MonoBehaviour {

	public void Load(string scene = "Map")
	{
		Application.LoadLevel (scene);
	}
	public void gotolevel()
	{
		Application.LoadLevel ("SelectLevel");
	}
}
