/*
 * Runs the rain particle system. setRain starts or stops it, and stopRain halts it and marks it as
 * stopped by a cave. While it rains, Update eases the emission rate toward a random target that is
 * picked again every weatherChangeTime seconds.
 */
using UnityEngine;

public class makeItRain : MonoBehaviour
{
	public float weatherChangeTime = 15;
	public float rainFallStep = 0.015f;
    public ParticleSystem rain;

	cameraZoom camera;
	bool stoppedByCave;
	float timer;
	float lerpTimer;
	float newRate;
	
	void Start ()
    {
		camera = Camera.main.GetComponent<cameraZoom> ();
	}

	public bool isPlaying() {
		return rain.isPlaying;
	}

	public void stopRain() {
		if(rain.isPlaying)
        {
			rain.Stop();
			stoppedByCave = true;
		}
	}

	public void setRain(bool on)
    {
		// Rain that a cave stopped can still be turned off properly here; doing so clears the
		// flag.
		if(rain.isPlaying || stoppedByCave)
        {
			if(!on)
            {
				stoppedByCave = false;
				rain.Stop();
			}
		}

		if(on)
        {
			changeRainIntensity();
			rain.Play();
		}
	}

	void changeRainIntensity()
    {
		// The float overload is used, so the target rate can be any value from 30 to 300.
		newRate = Random.Range(30f,300f);
		lerpTimer = 0;
	}
	
	void Update()
    {
		timer += Time.deltaTime;
		if(timer > weatherChangeTime)
        {
			timer = 0;
			if(rain.isPlaying) {
				changeRainIntensity();
			}

		} else
        {
			// The step is added once per frame, not per second. At 0.015, the factor reaches 1
			// after about 67 frames.
			lerpTimer += rainFallStep;
			if(lerpTimer > 1f) {
				lerpTimer = 1f;
			}

			ParticleSystem.EmissionModule emission = rain.emission;
			ParticleSystem.MinMaxCurve rate = new ParticleSystem.MinMaxCurve();
			rate.constantMax = Mathf.Lerp(emission.rate.constantMax, newRate, lerpTimer);
			emission.rate = rate;
		}
	}
}
