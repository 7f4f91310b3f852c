/*
 * Drives a spectator's animator: a Run trigger after a short random delay, then every 12 to 16
 * seconds a Cheer trigger and sound if User.vertical is above 0.7. Exit plays the Exit trigger and
 * lets the first spectator to exit start the level-complete check.
 */
using UnityEngine;
using System.Collections;

public class Cheer : MonoBehaviour
{
    private Animator anim;
    private bool off = false;
    public AudioSource As;
    /// <summary>
    /// Shared by all spectators: any Start sets it, and the first Rnd to finish clears it, so
    /// CheckOver runs once.
    /// </summary>
    public static bool check = false;

    void Start()
    {
        anim = GetComponent<Animator>();

        StartCoroutine("Perform");
        StartCoroutine("Run");
        check = true;
    }

    IEnumerator Run()
    {
        yield return new WaitForSeconds(Random.Range(0.1f, 1.5f));
        anim.SetTrigger("Run");
    }

    IEnumerator Perform()
    {
        yield return new WaitForSeconds(Random.Range(12f, 16f));
        if (User.vertical > 0.7f && anim.enabled)
        {
            anim.SetTrigger("Cheer");
            if (As != null && PlayerPrefs.GetInt("Sound") == 0)
            {
                As.Play();
            }
        }
        if (!off)
        {
            StartCoroutine("Perform");
        }
    }

    public void Exit()
    {
        StartCoroutine("Rnd");
    }

    IEnumerator Rnd()
    {
        yield return new WaitForSeconds(Random.Range(0.1f, 1f));
        anim.SetTrigger("Exit");
        if (check)
        {
            check = false;
            Over.me.CheckOver();
        }
    }
}
