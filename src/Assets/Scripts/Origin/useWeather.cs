/*
 * Links rain on the main camera to this object's spawner: rain starts while the spawner is enabled
 * and stops once it is disabled.
 */
using UnityEngine;

public class useWeather : MonoBehaviour {

    PlatformSpawnLoader mySpawner;
    makeItRain rain;
    bool imUsingRain = false;

	void Awake () {
        mySpawner = GetComponent<PlatformSpawnLoader>();
        rain = Camera.main.GetComponentInChildren<makeItRain>();
	}
	
	// Update is called once per frame
	void Update () {
        if(mySpawner.enabled && !rain.isPlaying())
        {
            // The flag means only rain this component started is stopped later.
            imUsingRain = true;
            rain.setRain(true);
        }

        else if(imUsingRain && !mySpawner.enabled)
        {
            imUsingRain = false;
            rain.setRain(false);
        }
	}
}
