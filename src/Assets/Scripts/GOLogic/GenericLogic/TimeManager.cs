/*
 * Switches Unity's global Time.timeScale between a base scale and a pause scale. Every setter
 * funnels through useIt.
 */
using UnityEngine;

public class TimeManager {

	/// <summary>
	/// Never assigned here, so it keeps zero and goToPause freezes scaled time.
	/// </summary>
	static float pauseTimeScale;
	static float baseTimeScale = 1.0f;
	static float inUseTimeScale = 1.0f;
	
	public TimeManager()
	{
		changeTimeScale(1.0f);
	}
	
	public static void changeTimeScale(float newTimeScale)
	{
		baseTimeScale = newTimeScale;
		inUseTimeScale = newTimeScale;
		useIt();
	}
	
	public static void goToPause()
	{
		inUseTimeScale = pauseTimeScale;
		useIt();
	}
	
	/// <summary>
	/// Restores whatever the last changeTimeScale set, not necessarily 1.
	/// </summary>
	public static void backToBaseTimeScale()
	{
		inUseTimeScale = baseTimeScale;
		useIt();
	}
	
	public static void backToUnity()
	{
		baseTimeScale = 1.0f;
		inUseTimeScale = baseTimeScale;
		useIt();
	}
	
	static void useIt()
	{
		Time.timeScale = inUseTimeScale;
	}
}
