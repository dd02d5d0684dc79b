/*
 * Feeds the Roy Animator each frame with speeds derived from the Rigidbody2D velocity. It also
 * exposes calls that set the kong, death and replay-start triggers and that show or hide the power
 * and mega-jump effect objects.
 */
using UnityEngine;

public class controlAnimationParameters : MonoBehaviour {
	public GameObject powerEffect;
	public GameObject[] megaJumpEffectObjects;

	private Animator myAnimator;
	Rigidbody2D myBody;
	TrailRenderer trail;
	float powerUpTime;

	void Awake() {
		myAnimator = GetComponent<Animator> ();
		myBody = GetComponent<Rigidbody2D> ();
		trail = powerEffect.GetComponentInChildren<TrailRenderer> (true);
		if ( GameRules.wantsToPlayAgain() ) {
			myAnimator.SetTrigger ("altStart");
		}
	}

	void Update () {
		// hSpeed is x velocity over 15, clamped to 0.65–1.3 and then multiplied by 1.2, giving
		// 0.78–1.56; e.g. 12 gives 0.8 × 1.2 = 0.96.
		float actualXSpeed = Mathf.Clamp (myBody.velocity.x / 15.0f, 0.65f, 1.3f) * 1.2f;
		// tripSpeed is x velocity over 10, clamped to 1–3; e.g. 12 gives 1.2 and 45 gives 3.
		float spriteRunSpeed = Mathf.Clamp (myBody.velocity.x / 10.0f, 1f, 3f);

		myAnimator.SetFloat("vSpeed", myBody.velocity.y);
		myAnimator.SetFloat("hSpeed", actualXSpeed);
		myAnimator.SetFloat("tripSpeed", spriteRunSpeed);
	}
	public void kongIt() {
		myAnimator.SetTrigger ("kongIt");
	}
	public void cancelKong() {
		myAnimator.ResetTrigger("kongIt");
	}
	public void powerUp() {
		powerEffect.SetActive (true);
	}
	public void stopPower() {
		powerEffect.SetActive (false);
	}
	public void MegaJumpEffect(bool isEnabled) {
		foreach (GameObject megaJumpEffect in megaJumpEffectObjects) {
			megaJumpEffect.SetActive( isEnabled );
		}
	}
	public void dieWith(KillRoy.DeathType type) {
		// Death types other than these three set no trigger.
		switch (type) {
			case KillRoy.DeathType.SPIKES: myAnimator.SetTrigger("spiked");break;
			case KillRoy.DeathType.DROWN: myAnimator.SetTrigger("drowned");break;	
			case KillRoy.DeathType.FIRE: myAnimator.SetTrigger("fireDeath");break;
		}
	}
}
