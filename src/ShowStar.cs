/*
 * Shows the star total for the current world index in its Text on start, and Escape or the Home
 * button loads the Home scene.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShowStar : MonoBehaviour {

    void Start()
    {
        GetComponent<Text>().text = LevelManager.CollectedStars().ToString();
    }

	void Update () {



        if (Input.GetKeyDown(KeyCode.Escape))
        {

            Home();
        }

    }
    public void Home()
    {



        Application.LoadLevel("Home");
    


    }
}
