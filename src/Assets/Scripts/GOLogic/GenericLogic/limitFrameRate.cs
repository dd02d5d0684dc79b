/*
 * Sets vsync and a target frame rate, then watches for sustained frame drops and falls back to
 * half the rate. Start arms the watch after 10 s. Update smooths the frame time and counts
 * consecutive slow or fine frames. Each outcome either lowers the target or pauses the watch for
 * another 10 s.
 */
using UnityEngine;

public class limitFrameRate : MonoBehaviour {
		
	public bool useVSync;
	public int desiredFrameRate = 60;
	public bool useLimit;
	public enum FPS{FULL, LOW, MENU};
	
	static int fullFPS;
	static int lowFPS;
	static int menuFPS;
	static int droppedFrames = 0;
	static int okFrames = 0;
	float deltaTime;
	bool checkFramerateDrop;
	
	void Start () {
		if (useLimit)
		{
			Application.targetFrameRate = desiredFrameRate; 
			fullFPS = desiredFrameRate;
			// With a target of 60, LOW becomes 30 and MENU 20.
			lowFPS = desiredFrameRate/2;
			menuFPS = desiredFrameRate/3;
		} else 
		{
			desiredFrameRate = -1;
		}
		if(useVSync)
		{
			QualitySettings.vSyncCount = 1;
		} else 
		{
			QualitySettings.vSyncCount = 0;
		}
		Invoke("checkDrop",10.0f);
    }
	
	public static void changeFramerateTo(FPS newLimit)
	{
		switch(newLimit)
		{
			case FPS.FULL:
				Application.targetFrameRate = fullFPS;
			break;
			case FPS.LOW:
				Application.targetFrameRate = lowFPS;
			break;
			case FPS.MENU:
				Application.targetFrameRate = menuFPS;
			break;
		}
	}
	
	void Update () {
		// Measurement only runs at the full target and normal time scale. Once the rate is lowered
		// to lowFPS, this check stops further monitoring.
		if(checkFramerateDrop && Application.targetFrameRate == fullFPS && Time.timeScale == 1.0f)
		{
			// This is an exponential moving average with weight 0.1, so a single slow frame barely
			// moves the estimate.
			deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
     		float fps = 1.0f / deltaTime;
			// At 60 fps the threshold is 55 fps.
			if(fps < fullFPS-5)
			{
				frameDropped();
			}else
			{
				runningOk();
			}
		}
		
	}
	
	void frameDropped()
	{
		okFrames = 0;
		droppedFrames++;
		// At 60, more than 180 consecutive slow frames switch the target to lowFPS.
		if(droppedFrames> fullFPS*3)
		{
			droppedFrames = 0;
			Application.targetFrameRate = lowFPS;
		}
	}
	
	void runningOk()
	{
		droppedFrames = 0;
		okFrames++;
		// After more than 180 consecutive fine frames at 60, monitoring pauses and rearms after 10
		// s.
		if(okFrames>fullFPS*3)
		{
			okFrames = 0;
			checkFramerateDrop = false;
			Invoke("checkDrop",10.0f);
		}
	}
	
	void checkDrop()
	{
		checkFramerateDrop = true;
	}
}
