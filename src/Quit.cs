/*
 * Toggles pause with the Escape key using the static no: 1 pauses through over and sets 0, 0 hides
 * through over and sets 1, and 2 resets to 1 and loads Home. Hide, Show and Exit back UI buttons
 * for the me canvas and for quitting the app.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quit : MonoBehaviour {
    /// <summary>
    /// Static, so its value carries across scene loads.
    /// </summary>
    public static int no = 1;
	public Canvas me;
	public Animator anim;
    bool  isPlay;
    bool isInit;
	
    public Canvas pause;
    public Canvas score;
    public Canvas failed;

    bool freez;
   public Over over;
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)&&!freez)
		{
            if(no == 1)
            {
                over.Pause();
                no = 0;
            }
            else
            if (no == 0)
            {
                over.Hide();
                no = 1;
            }
            else if (no == 2)
            {
                no = 1;
                Application.LoadLevel("Home");
            }
		}
	}

	public void Hide()
	{
        me.enabled = false;   
	}
    public void Show()
	{
        me.enabled = true;
		anim.SetTrigger("Show");	
	}
	public void Exit()
    {
        Application.Quit();
    }


}
