/*
 * Shakes the assigned faces and gives their particles a random sideways drift when this object is
 * tapped, but only while GameRules reports the game as paused.
 */
using UnityEngine;
using TouchScript.Gestures;

public class touchFaces : MonoBehaviour
{
	public shake faces;
	public ParticleSystem facesParticle;

	TapGesture tap;

	void OnEnable()
    {
		tap = GetComponent<TapGesture>();
		tap.Tapped += tapHandler;		
	}

	void OnDisable()
    {
		tap.Tapped -= tapHandler;
	}

	private void tapHandler(object sender, System.EventArgs e)
    {
        if (GameRules.paused())
        {
            faces.shakeIt();

            ParticleSystem.VelocityOverLifetimeModule vel = facesParticle.velocityOverLifetime;
            // Random.Range is called with integers here, so the maximum excludes 10 and the new
            // horizontal velocity limit is a whole number from -10 to 9.
            vel.x = new ParticleSystem.MinMaxCurve { constantMax = Random.Range(-10, 10) };
        }
    }
}
