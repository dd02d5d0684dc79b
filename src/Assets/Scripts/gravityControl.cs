/*
 * Sets Roy's Rigidbody2D gravity scale to one of three levels on request, and ignores every
 * request once Roy is dead. With adjustBySpeed, Update recomputes the normal level whenever the
 * raw game speed changes.
 */
using UnityEngine;

public class gravityControl : MonoBehaviour {
	public float gravityMultiplier;
	public bool adjustBySpeed;
	private Rigidbody2D royBody;
	private float normalGravity = 1.0f;
	private float originalNormalGravity = 1.0f;
	private GameSpeedSystem speedSystem;
	private VelocitySystem velSystem;
	private float lastSpeed;

	void Start () {
		royBody = GetComponentInParent<Rigidbody2D> ();
		velSystem = GetComponent<VelocitySystem> ();
		speedSystem = GameObject.FindGameObjectWithTag ("GameSpeedSystem").GetComponent<GameSpeedSystem> ();
		lastSpeed = speedSystem.getRawActualSpeed ();
		// Baseline is getRunVelocity() divided by the runVelocity field; e.g. 12 over 10 gives
		// 1.2.
		originalNormalGravity = velSystem.getRunVelocity () / velSystem.runVelocity;
	}
	void Update() {
		if (GameRules.royIsDead ()) {
			return;
		}
		if (adjustBySpeed) {
			if (lastSpeed != speedSystem.getRawActualSpeed ()) {
				lastSpeed = speedSystem.getRawActualSpeed ();
				// Scales the Start baseline rather than the last value, so changes don't compound;
				// e.g. baseline 1 at speed 2 gives 1.74.
				normalGravity = originalNormalGravity * ( lastSpeed * 0.87f ) ;
			}
		}
	}
	/// <summary>
	/// Until the speed first changes, or when adjustBySpeed is off, normal gravity stays 1 whatever
	/// the baseline is.
	/// </summary>
	public void useNormalGravity() {
		if (GameRules.royIsDead ()) {
			return;
		}
		royBody.gravityScale = normalGravity;
	}
	public void useHeavyGravity() {
		if (GameRules.royIsDead ()) {
			return;
		}
		// Reads the current raw speed on each call, not the cached lastSpeed.
		royBody.gravityScale = gravityMultiplier * speedSystem.getRawActualSpeed();
	}
	public void useReallyHeavyGravity() {
		if (GameRules.royIsDead ()) {
			return;
		}
		royBody.gravityScale = 7.5f;
	}
}
