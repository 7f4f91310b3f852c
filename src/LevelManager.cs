/*
 * Tracks per-world level progress in PlayerPrefs and drives one level-select button. A level's
 * state is stored under "Level" + world index + level number: 0 is locked, 1 is unlocked, and 2 to
 * 4 mean one to three stars. The key "Level" + world index alone holds the highest reachable level
 * minus one. Start uses GetState to choose which children show, and LoadLevel opens the level
 * named by the label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Static, so it survives scene loads; LoadLevel sets it from the label, Next advances it, and
    /// the rating keys are built from it.
    /// </summary>
    public static int CurruntLevel = 1;
    public Text label;
    private void Awake()
    {
    }
    void Start()
    {
        // Child 0 must hold the Text with the level number, because GetState and LoadLevel parse
        // it.
        label = transform.GetChild(0).GetComponent<Text>();
        // States 2 to 4 show the rating child with one star fewer than the state, e.g. state 3
        // gives ShowQuick(2); any other state leaves the children unchanged.
        switch(GetState())
        {
            case 0:
                transform.GetChild(3).gameObject.SetActive(false);
                break;
            case 1:
                transform.GetChild(2).gameObject.SetActive(false);
                break;
            case 2:
                transform.GetChild(2).gameObject.SetActive(false);
                transform.GetChild(3).gameObject.SetActive(true);
                transform.GetChild(3).GetComponent<Rating>().ShowQuick(1);
                break;
            case 3:
                transform.GetChild(2).gameObject.SetActive(false);
                transform.GetChild(3).gameObject.SetActive(true);
                transform.GetChild(3).GetComponent<Rating>().ShowQuick(2);
                break;
            case 4:
                transform.GetChild(2).gameObject.SetActive(false);
                transform.GetChild(3).gameObject.SetActive(true);
                transform.GetChild(3).GetComponent<Rating>().ShowQuick(3);
                break;
        }
    }
    /// <summary>
    /// Only ever raises a rating: going from 2 to 4 adds 2 to the "Collection" total and saves 4,
    /// while an equal or lower rate changes nothing.
    /// </summary>
    public static void SetRate(int rate)
    {
        int old = GetRate();
        if ( rate > old)
        {
            AddStar(rate - old);
            SaveRate(rate);
        }
    }
    public static int GetRate()
    {
        return PlayerPrefs.GetInt("Level" + MapManager.index + CurruntLevel);
    }
    public static void SaveRate(int rate)
    {
        PlayerPrefs.SetInt("Level" + MapManager.index + CurruntLevel, rate);
    }
    public static void Upgrade()
    {
        // Unlocks the next level only when the current one is the furthest reachable: with
        // reachable 3 and current 3 it stores 3, so reachableLevel then returns 4.
        if(CurruntLevel >= reachableLevel())
        {
            setReachable (CurruntLevel + 1);
        }
    }

    public void LoadLevel()
    {
        // int.Parse throws if the label text is not a plain integer.
        CurruntLevel = int.Parse(label.text);

        if (CurruntLevel <= reachableLevel() || MapManager.allow)
        {
            GameObject.Find("load").GetComponent<Animator>().enabled = true;
            GameObject.Find("LoadingCanvas").GetComponent<Canvas>().enabled = true;
            LoadManager.me.StartLoading("Level" + MapManager.index + CurruntLevel);

            if(GameObject.Find("SelectLevelText") != null)
            {
                GameObject.Find("SelectLevelText").transform.gameObject.SetActive(false);
            }
        }

    }
    public int GetState()
    {
        int state = PlayerPrefs.GetInt("Level"+ MapManager.index + label.text);

        // allow unlocks the level for this call only, and nothing is saved.
        if (state == 0 && MapManager.allow)
        {
            state = 1;
        }

        if(state == 0 && int.Parse(label.text) <= reachableLevel())
        {
               state = 1;
                PlayerPrefs.SetInt("Level" + MapManager.index + label.text, 1);
        }
        return state;
    }

    public static int reachableLevel()
    {
        // A missing key reads as 0, so level 1 is always reachable.
        return PlayerPrefs.GetInt("Level" + MapManager.index) + 1;
    }

    public static void setReachable(int i)
    {
        PlayerPrefs.SetInt("Level"+ MapManager.index, i - 1);
    }


    public static int CollectedStars()
    {
        int star = 0;
        for (int n = 1; n <= reachableLevel() ; n++)
        {
           
            int rate = PlayerPrefs.GetInt("Level"+ MapManager.index + n);
            // A rating r counts as r - 1 stars, so an unlocked but unrated level (1) adds nothing.
            if (rate > 1) star = star + (rate - 1);
        }
        return star;
    }

    public static void AddStar(int amount)
    {
        PlayerPrefs.SetInt("Collection", PlayerPrefs.GetInt("Collection") + amount);
    }


    public static void Next()
    {
        // Each world holds ten levels: after level 10, the next call moves to level 1 of the next
        // world index.
        if (CurruntLevel < 10)
        CurruntLevel++;
        else
        {
            MapManager.index++;
            CurruntLevel = 1;
        }
    }


}
