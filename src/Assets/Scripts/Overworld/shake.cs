/*
 * Rocks every transform in objectsToShake around z: toward 90 degrees first, then -90 degrees
 * after half of timeToShake, then back to 0. shakeIt starts a cycle. A nonzero shakeFrequency also
 * restarts the cycle every shakeFrequency seconds. The clock runs in Update on unscaled time when
 * timeScaleIndependent is set, and in FixedUpdate otherwise.
 */
using UnityEngine;

public class shake : MonoBehaviour
{
    public bool timeScaleIndependent;

	public Transform[] objectsToShake;
	public float timeToShake;
	[Range(0.01f,0.1f)]
	public float lerpStep;
	public float shakeFrequency;

	float lerpTimer;
	float timer;
	bool shaking;
	bool goRight;
	bool anObjectHasNoRotation;


	void Start ()
    {
		lerpTimer = 0;
		timer = 0;
		shaking = false;
		goRight = false;
		anObjectHasNoRotation = false;
	}
	
	void Update ()
    {
        if (!timeScaleIndependent)
        {
            return;
        }
        
        timer += Time.unscaledDeltaTime;

		shakeUpdate();
	}

	void FixedUpdate () {
        if (timeScaleIndependent)
        { return; }

        timer += Time.fixedDeltaTime;

		shakeUpdate();
	}

	void shakeUpdate() {
		bool shake = shakeFrequency != 0 && timer > shakeFrequency;
		if (shake)
		{
			shakeIt();
			timer = 0;
		}

		if (shaking || !anObjectHasNoRotation)
		{
			// lerpTimer grows by a fixed step on each call, not by elapsed time. With lerpStep
			// 0.05 and timeToShake 1, a cycle lasts 20 calls.
			lerpTimer += lerpStep;
			float targetAngle = 90;
			if (lerpTimer > timeToShake)
			{
				shaking = false;
				targetAngle = 0;
			}
			else
			if (lerpTimer > timeToShake / 2)
			{
				goRight = true;
				targetAngle = -90;
			}
			for (int i = 0; i < objectsToShake.Length; i++)
			{
				Transform obj = objectsToShake[i];
				float newAngle = Mathf.LerpAngle(obj.rotation.eulerAngles.z, targetAngle, lerpTimer);
				obj.rotation = Quaternion.Slerp(obj.rotation, Quaternion.Euler(0, 0, newAngle), lerpTimer);
				// This flag is overwritten for each object, so after the loop it holds the last
				// object's state.
				anObjectHasNoRotation = obj.rotation.z == 0;
			}
		}
	}

	public void shakeIt() {
		lerpTimer = 0;
		shaking = true;
		goRight = false;
	}
}
