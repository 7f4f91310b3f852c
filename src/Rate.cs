/*
 * Shows a store-rating prompt on every few calls to Show and otherwise reloads the current level
 * scene; each of the buttons also reloads that level.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rate : MonoBehaviour {
    public static int count, axel;
    bool active;
    static Rate me;
	void Start () {

        me = this;
	}
	
	// Update is called once per frame
	void Update ()
    {

        if(active)
        if (Input.GetKeyDown(KeyCode.Escape))
        {
				GameObject.FindGameObjectWithTag("Loading").GetComponent<Image>().enabled  = true;
				
				Application.LoadLevel("Level"+ MapManager.index + LevelManager.CurruntLevel);
            
        }
	}
	public void Show()
    {
        count++;

        // The prompt appears on the third call, then count is pushed below zero so the gaps grow:
        // after the first prompt count is -1 and four more calls are needed, after the second it
        // is -2 and five are needed.
        if (PlayerPrefs.GetInt("feedback") == 0 && count == 3)
		{
			transform.GetChild(0).GetComponent<Animator>().SetTrigger("Show");
        active = true;

            axel++; count = -axel;
		}
		else
		{
			
				cancel();
			
		}
	}
	
    public void rate()
	{
        // Setting "feedback" to 1 stops Show from prompting again; Never does the same.
        PlayerPrefs.SetInt("feedback", 1);
		  Application.OpenURL("https://play.google.com/store/apps/details?id=" +Application.identifier+ "&hl=en");

			GameObject.FindGameObjectWithTag("Loading").GetComponent<Image>().enabled  = true;
			
				Application.LoadLevel("Level"+ MapManager.index + LevelManager.CurruntLevel);
        
	}
	public void cancel()
	{
		
			Application.LoadLevel("Level"+ MapManager.index + LevelManager.CurruntLevel);
        
	}
	public void Never()
    { PlayerPrefs.SetInt("feedback", 1);
		GameObject.FindGameObjectWithTag("Loading").GetComponent<Image>().enabled  = true;
		
			Application.LoadLevel("Level"+ MapManager.index + LevelManager.CurruntLevel);
        
	}
}
