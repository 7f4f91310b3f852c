/*
 * Flips the go toggle each time Escape is pressed.
 */
using UnityEngine;

public class Escape : MonoBehaviour {
    public UnityEngine.UI.Toggle go;
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            go.isOn = !go.isOn;
        }
    }
}
