/*
 * Counts time down while playing, shows the remaining fraction on the fill image, and calls game
 * over at zero if activate is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

	public float width;
	public float time = 1;
	public float available;
	public RectTransform fill;
	private float max;
	private Image Fill;
	public bool activate = true;

	void Start()
	{
		// available is the full duration the fill is measured against. SavePoint resets both
		// values to nextTime.
		available = time;
		width = fill.rect.width;
		Fill = fill.GetComponent<Image> ();
	}
	void Update()
	{
		if (GameState.isPlaying ()&&time>=0) {
			time-=Time.deltaTime;
			if (time <=0){
				LevelFailed();
				time=0;
			}
			// With 0.5 seconds left of an available 2, the fill shows a quarter.
			Fill.fillAmount = time / available;
		}
	}
	public float Reminder()
	{
		return time / available;
	}
	public void LevelFailed()
	{
		if (activate)
			Over.me.gameOver ();
	}
}
