/*
 * Switches between three cameras, enabling one and tagging it MainCamera after the others are
 * disabled and untagged, and shows the rotating pivot only for the third. Change cycles the
 * choice, Look jumps to the first camera, and Restore reapplies the saved choice five seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class ChangeCamera : MonoBehaviour
{
    public Camera[] Cameras;
    private int index = 0;
    public CameraRotation camRot;

	void Start ()
    {
	
	}

    public void Change()
    {
        // Wraps 0, 1, 2, so from 2 it returns to 0; only the first three Cameras entries are ever
        // chosen.
        index = (index + 1) % 3;

        foreach(Camera c in Cameras)
        {
            c.enabled = false;
            c.tag = "Untagged";
        }

        Cameras[index].enabled = true;
        Cameras[index].tag = "MainCamera";

        if (index == 2)
        {
            camRot.gameObject.SetActive(true);
        }
        else
        {
            camRot.Disable();
        }
    }

    IEnumerator Restore()
    {
        yield return new WaitForSeconds(5);
        foreach (Camera c in Cameras)
        {
            c.enabled = false;
            c.tag = "Untagged";
        }

        Cameras[index].enabled = true;
        Cameras[index].tag = "MainCamera";

        if (index == 2)
        {
            camRot.gameObject.SetActive(true);
        }
        else
        {
            camRot.Disable();
        }
    }

    public void Look()
    {
        Cameras[1].enabled = false;
        Cameras[1].tag = "Untagged";
        Cameras[2].enabled = false;
        Cameras[2].tag = "Untagged";
        Cameras[0].enabled = true;
        Cameras[0].tag = "MainCamera";
        // index is left unchanged, so Restore returns to the camera chosen before Look.
        camRot.Disable();

        StartCoroutine("Restore");
    }
}
