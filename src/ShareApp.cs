/*
 * Shares a text message through an Android send intent and opens the app's store page for rating.
 */
using UnityEngine;
using System.Collections;

public class ShareApp : MonoBehaviour {

    private string body;

    public string subject = "Animal Hunter";

    void Awake()
    {
        // Uses the runtime identifier so the link points to this app's own listing.
        body = "Downlod from https://play.google.com/store/apps/details?id=" + Application.identifier + "&hl=en";
    }

    public void shareText()
    {

        Sounds.Tap();
        // AndroidJavaClass works only in an Android player; the intent gets ACTION_SEND, a
        // text/plain type, the subject and the body, then starts from Unity's current activity.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);

    }

    public void Rate()
    {

        // Started by name, so renaming waitCloseRate breaks it without a compile error; the
        // "feedback" flag set below is the same one Rate reads.
        StartCoroutine("waitCloseRate");
        Sounds.Tap();
        PlayerPrefs.SetInt("feedback", 1);
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier + "&hl=en");

    }
	 IEnumerator waitCloseRate()
	{
		// WaitForSeconds runs on scaled time, so it stalls while Time.timeScale is 0.
		yield return new WaitForSeconds(3f);
        GameObject.Find("RateCanvas").GetComponent<Canvas>().enabled = false;
        Escape2.no = 0;

	}
}
