/*
 * Holds the game's phase in one static field that every script reads, with a setter and a check
 * for each phase.
 */
using UnityEngine;

public class GameState : MonoBehaviour {

	/// <summary>
	/// Starts as init, the first enum value, until a setter runs, and being static it keeps its
	/// value across scene loads.
	/// </summary>
	public static Val state;

	public enum Val
	{
		init,
		playing,
		paused,
		over
	}

	public static void Play()
	{
		state = Val.playing;
	}

	public static void Pause()
	{
		state = Val.paused;
	}

	public static void Over()
	{
		state = Val.over;
	}

	public static bool isPlaying()
	{
		if (state == Val.playing)
			return true;
		return false;
	}

	public static void Init()
	{
		state = Val.init;
	}

	public static bool isInit()
	{
		if (state == Val.init)
			return true;
		return false;
	}

	public static bool isPaused()
	{
		if (state == Val.paused)
			return true;
		return false;
	}
	public static bool isOver()
	{
		if (state == Val.over)
			return true;
		return false;
	}
}
