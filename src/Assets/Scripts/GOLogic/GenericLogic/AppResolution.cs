/*
 * At startup, classifies the screen as 4:3 or widescreen and picks a quality level from system
 * memory. It flags a tablet from the physical diagonal, then sets a fullscreen resolution. Height
 * is fixed per device class and width follows the aspect ratio. The static fields expose the
 * results after Awake.
 */
using UnityEngine;

public class AppResolution : MonoBehaviour
{
    private static float ratio;
    public static AspectRatio currentAspectRatio;
	public static bool isTablet;
	
	// Use this for initialization
	void Awake () {
		ratio = (float)Screen.width/Screen.height;
		// Ratios under 1.5 (4:3 is about 1.33) count as FourByThree; 16:10 at 1.6 and 16:9 at
		// about 1.78 count as Widescreen.
		if (ratio < 1.5f)
			currentAspectRatio = AspectRatio.FourByThree;
		else
			currentAspectRatio = AspectRatio.Widescreen;
		checkRAM();
		checkIfTabletOrPhone();
		selectResolution();
	}
	
	void checkRAM()
	{
		// With 500 MB or less neither branch runs, so the quality level stays as it was.
		if(SystemInfo.systemMemorySize >500 && SystemInfo.systemMemorySize <=850)
		{
			setMediumQuality();
		}
		if(SystemInfo.systemMemorySize >850)
		{
			setHighQuality();
		}
	}
	
	void checkIfTabletOrPhone()
	{
		// Pixels divided by dots per inch give inches; 1920x1080 at 400 dpi is 4.8 by 2.7 inches,
		// a diagonal near 5.5, so it counts as a phone.
		float width = Screen.width/Screen.dpi; 
		float height = Screen.height/Screen.dpi;
		float diag = Mathf.Sqrt(Mathf.Pow(width, 2) + Mathf.Pow(height, 2));
		if(diag >= 6.5f)
			isTablet = true;
		else
			isTablet= false;
	}
	
	void selectResolution()
	{
		int x;
		if(isTablet)
		{
			if(currentAspectRatio == AspectRatio.FourByThree)
				x = 720;
			else
				x = 960;
		}
		else
		{
			if(currentAspectRatio == AspectRatio.FourByThree)
				x = 576;
			else
				x= 768;
		}
		
		// x is the height and the width is derived from it: a widescreen phone at ratio 16:9 gets
		// ceil(768 × 1.78) = 1366, so the call becomes SetResolution(1366, 768).
		int y = Mathf.CeilToInt(x * ratio);
        Screen.SetResolution(y, x, true);
	}
	
	void setHighQuality()
	{
		QualitySettings.SetQualityLevel(2);
	}
	
	void setMediumQuality()
	{
		QualitySettings.SetQualityLevel(1);
	}
}
