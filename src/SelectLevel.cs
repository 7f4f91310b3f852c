using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectLevel : MonoBehaviour {

	// Update is called once per frame
	void Update () {

        // Back key returns to the Home scene.
        if (Input.GetKeyDown(KeyCode.Escape))
        {



            SceneManager.LoadScene("Home");

        }

    }
}
