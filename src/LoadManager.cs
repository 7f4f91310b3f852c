/*
 * Loads a level asynchronously and shows its progress on a fill image and a percentage text on
 * each physics step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadManager : MonoBehaviour {

	public string levelName;
	private AsyncOperation async;
	/// <summary>
	/// Set in Awake so other scripts can reach the loader, and cleared shortly after loading
	/// begins.
	/// </summary>
	public static LoadManager me;
	public Image fill;
	public Text percentage;
	void Awake()
	{
		me = this;
	}
	public void StartLoading(string lvl)
	{
		levelName = lvl;
		StartCoroutine ("load");
	}
	void FixedUpdate()
	{
		if (async != null) {
						fill.fillAmount = async.progress;
						// A progress of 0.37 shows as 37%, because the int cast drops the
						// fraction.
						percentage.text = ((int)(async.progress * 100)) + "%";
				}
	}
	IEnumerator load()
	{
		async = Application.LoadLevelAsync(levelName);
		async.allowSceneActivation = true;
		yield return new WaitForSeconds(0.01f);
		me = null;
		yield return async;
	}
}
