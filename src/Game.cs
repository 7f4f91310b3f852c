/*
 * Starts the level paused and, three seconds later, enables the first tutorial if set, else the
 * second, else resumes play; max counts seconds spent playing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Game : MonoBehaviour
{

    public Tutorial tutorial;
    public Tutorial2 tutorial2;
    private float max;

    void Start()
    {
        GameState.Pause();
        StartCoroutine("Run");
    }

    void Update()
    {
        if (GameState.isPlaying())
        {
            // Only time spent while playing is added.
            max += Time.deltaTime;
        }
    }

    IEnumerator Run()
    {
        yield return new WaitForSeconds(3f);
        if (tutorial != null)
        {
            tutorial.enabled = true;
        }
        else
        {
            if (tutorial2 != null)
            {
                tutorial2.enabled = true;
            }
            else
            {
                GameState.Play();
            }
        }
    }
}
