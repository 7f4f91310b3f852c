using UnityEngine;
using System.Collections;

public class Rating : MonoBehaviour {

	private int amount;

	/// <summary>
	/// The children are the three stars. The first amount of them appear one after another.
	/// </summary>
	public void Show(int amount)
	{
		this.amount = amount;
		ShowQuick (0);
		StartCoroutine ("Appear");
	}

	IEnumerator Appear()
	{
		for (int i = 0; i < amount; i++) {
			yield return new WaitForSeconds (0.5f);
			transform.GetChild (i).gameObject.SetActive (true);
			transform.GetChild (i).GetComponent<Animator> ().SetTrigger ("Show");
		}
	}

	public void ShowQuick(int amount)
	{
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (i < amount);
		}
	}
}
