/*
 * Moves this particle system forward by unscaled time times timeScale while the game's time scale
 * is almost zero, and clears its particles at any other time.
 */
using UnityEngine;

public class ignoreTimeScaleParticle : MonoBehaviour
{
	private ParticleSystem particleSystem;
	public float timeScale = 1.0f;

	void Start() {
		particleSystem = GetComponent<ParticleSystem>();
	}

	void Update() {
		if (Time.timeScale < 0.01f)
		{
			particleSystem.Simulate(Time.unscaledDeltaTime*timeScale, true, false);
		} else
		{
			particleSystem.Clear();
		}
	}
}
