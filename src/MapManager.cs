/*
 * Gates a world button on the star count: Start hides child 1 when enough stars are collected or
 * allow is set, and otherwise writes need into its text. Select stores world in the static index
 * and then loads SelectLevel.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class MapManager : MonoBehaviour {

    public static int index = 0;
    public int world, need;
    public static bool allow;
    void Start()
    {

        // Stars are counted under whatever index currently holds, not under world.
        if (LevelManager.CollectedStars() >= need || allow)
        {
            transform.GetChild(1).gameObject.SetActive(false);

        }
        else
        {
            transform.GetChild(1).GetChild(0).GetComponent<Text>().text = need + "";

        }

    }
	// Update is called once per frame
	void Update () {

        
	}


    public void Select()
    {
        if (LevelManager.CollectedStars() >= need || allow)
        {
            index = world;
            Application.LoadLevel("SelectLevel");

        }
        
    }
}
