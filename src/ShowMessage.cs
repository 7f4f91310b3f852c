/*
 * Each Renew shows the message for two seconds, counted down in Update. turnOff hides both the
 * message and this object.
 */
using UnityEngine;

public class ShowMessage : MonoBehaviour {

	public GameObject message;
	public float time;
	void Update()
	{
		if (time > 0) {
			time -= Time.deltaTime;
			if (time <= 0)
				message.SetActive (false);
		}
	}
	public void Renew()
	{
		time = 2;
		message.SetActive(true);
	}
	public void turnOff()
	{
		message.SetActive (false);
		gameObject.SetActive (false);
	}
}
