/*
 * Runs the level's end screens and pause menu. A cart entering the finish trigger starts
 * ShowCanvas, which stops the timer, freezes the carts, sends spectators off, then shows the
 * complete canvas and awards one to three stars; gameOver shows the failed canvas instead. Carts
 * and spectators reach this object through the static me, set in Start. The menu buttons restore
 * audio from the Music and Sound preferences, where 0 means on, and reset Time.timeScale to 1.
 */
using UnityEngine;
using System.Collections;

public class Over : MonoBehaviour
{
    /// <summary>
    /// Set once by gameOver and read after ShowCanvas's first wait.
    /// </summary>
    public static bool failed = false;
    public Canvas complete;
    public Canvas pause;
    public Canvas Failed;
    public Animator animComplete;
    public Animator animPause;
    public Animator animFailed;
    public Rating rating;
    public static Over me;
    public Timer tm;
    public UnityEngine.UI.Text collectedStars;
    public Rate rate;

    private float max;
    private bool finished = false;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Cart"))
        {
            FindObjectOfType<Timer>().activate = false;
            // Every cart fires this trigger, but the finished flag lets only the first run the
            // sequence.
            StartCoroutine("ShowCanvas");
        }
    }

    void Start()
    {
        me = this;
        // Static fields outlive the scene, so each load clears failed.
        failed = false;
    }

    void Update()
    {
        if (GameState.isPlaying())
        {
            max += Time.deltaTime;
        }
    }

    IEnumerator ShowCanvas()
    {
        if (!finished)
        {
            finished = true;
            FindObjectOfType<Timer>().enabled = false;
            yield return new WaitForSeconds(2);
            // A crash during the wait above skips the whole complete sequence.
            if (!failed)
            {
                Coaster[] cos = FindObjectsOfType<Coaster>();
                foreach (Coaster c1 in cos)
                {
                    c1.enabled = false;
                }
                Cheer[] ch = FindObjectsOfType<Cheer>();
                foreach (Cheer c in ch)
                {
                    c.Exit();
                }

                yield return new WaitForSeconds(2);

                GameState.Pause();
                complete.enabled = true;
                animComplete.SetTrigger("Show");
                yield return new WaitForSeconds(1);

                // Stars from the remaining time in tenths: at least 8 gives three, above 4 two,
                // otherwise one.
                float rm = tm.Reminder() * 10;

                // With Reminder 0.5, rm is 5, which is above 4 but below 8, so two stars.
                int amount = 1;
                if (rm >= 8)
                {
                    amount = 3;
                }
                else if (rm > 4)
                {
                    amount = 2;
                }

                LevelManager.Upgrade();
                // The rate passed is one more than the stars shown.
                LevelManager.SetRate(amount+1);
                collectedStars.text = LevelManager.CollectedStars().ToString();
                rating.Show(amount);
            }
        }
    }

    public void CheckOver()
    {
        StartCoroutine("Check");
        // Background music stops now; the complete canvas follows after three seconds.
        GameObject.Find("BG").GetComponent<AudioSource>().enabled = false;
    }

    IEnumerator Check()
    {
        // Shows the Complete canvas with its Quick animation, and the win sound when Music is 0.
        yield return new WaitForSeconds(3);
        GameObject.Find("Complete").GetComponent<Canvas>().enabled = true;
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            GameObject.Find("Gamewin").GetComponent<AudioSource>().Play();
        }
        GameObject.Find("Complete").transform.GetChild(0).GetComponent<Animator>().SetTrigger("Quick");
        Quit.no = 2;
    }

    public void Pause()
    {
        // Pausing also silences the background and train sources; Hide re-enables them per
        // preference.
        GameState.Pause();
        pause.enabled = true;
        animPause.SetTrigger("Show");
        Quit.no = 0;
        GameObject.Find("BG").GetComponent<AudioSource>().enabled = false;
        GameObject.Find("Train").GetComponent<AudioSource>().Stop();
        GameObject.Find("Train").GetComponent<AudioSource>().enabled = false;
        StartCoroutine("stopbg");
    }

    IEnumerator stopbg()
    {
        yield return new WaitForSeconds(1);
    }

    public void Hide()
    {
        GameState.Play();
        pause.enabled = false;
        Quit.no = 1;
        // Audio comes back only where the preference is 0, the value that plays sound elsewhere.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            GameObject.Find("BG").GetComponent<AudioSource>().enabled = true;
        }
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            GameObject.Find("Train").GetComponent<AudioSource>().enabled = true;
        }
        // Time.timeScale is set back to 1 whatever GameState.Play does.
        Time.timeScale = 1;
    }

    public void Home()
    {
        // Home, Retry and Next repeat Hide's audio and time-scale reset alongside their own
        // navigation call.
        Application.LoadLevel("Home");
        Quit.no = 1;
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            GameObject.Find("BG").GetComponent<AudioSource>().enabled = true;
        }
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            GameObject.Find("Train").GetComponent<AudioSource>().enabled = true;
        }
        Time.timeScale = 1;
    }

    public void Retry()
    {
        Application.LoadLevel(Application.loadedLevel);
        Quit.no = 1;
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            GameObject.Find("BG").GetComponent<AudioSource>().enabled = true;
        }
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            GameObject.Find("Train").GetComponent<AudioSource>().enabled = true;
        }
        Time.timeScale = 1;
    }

    public void Next()
    {
        LevelManager.Next();
        rate.Show();
        Quit.no = 1;
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            GameObject.Find("BG").GetComponent<AudioSource>().enabled = true;
        }
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            GameObject.Find("Train").GetComponent<AudioSource>().enabled = true;
        }
        Time.timeScale = 1;
    }

    public void closeComplete()
    {
        GameObject.Find("Complete").GetComponent<Canvas>().enabled = false;
    }

    public void gameOver()
    {
        // Only the first failure counts; the failed screen appears after two seconds.
        if (!failed)
        {
            failed = true;
            StartCoroutine("ShowFailed");
            Quit.no = 2;
        }
    }

    IEnumerator ShowFailed()
    {
        yield return new WaitForSeconds(2);
        GameState.Pause();
        Failed.enabled = true;
        animFailed.SetTrigger("Show");
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            GameObject.Find("Gameover").GetComponent<AudioSource>().Play();
        }
        // Both sources are disabled, not just stopped, so nothing plays behind the failed screen.
        GameObject.Find("BG").GetComponent<AudioSource>().enabled = false;
        GameObject.Find("Train").GetComponent<AudioSource>().enabled = false;
        Quit.no = 2;
    }
}
