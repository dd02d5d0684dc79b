/*
 * Single entry point for acting on Roy. Start gathers the jump, trip, death, ground-check and
 * equipment components from children, plus the controller, animation and body from this object,
 * and each public method forwards to one of them. startRoy brings the character to life by making
 * the body dynamic, activating the logic, effects and collider objects and enabling control.
 * References are set in Start, so calls made before it runs find them unset.
 */
using UnityEngine;

public class roySystemsInterface : MonoBehaviour {
	public GameObject logicSystems;
	public GameObject fxSystem;
	public GameObject colliders;
	public GameObject explosion;
	private VelocitySystem velocity;
	private Jump jumpSystem;
	private FlySystem fly;
	private TripSystem trip;
	private DeathSystem death;
	private GroundCheckSystem groundCheck;
	private royEquipment equipment;
	private shake camShake;
	controlAnimationParameters animParameters;
	private RoyControllerScript controller;
	private Rigidbody2D myBody;
	Collider2D bottomCollider;

	void Start () {
		// The true argument includes inactive children, such as objects that startRoy activates
		// later.
		groundCheck = GetComponentInChildren<GroundCheckSystem> (true);
		death = GetComponentInChildren<DeathSystem> (true);
		trip = GetComponentInChildren<TripSystem> (true);
		fly = GetComponentInChildren<FlySystem> (true);
		jumpSystem = GetComponentInChildren<Jump> (true);
		velocity = GetComponentInChildren<VelocitySystem> (true);
		equipment = GetComponentInChildren<royEquipment> (true);
		controller = GetComponent<RoyControllerScript> ();
		animParameters = GetComponent<controlAnimationParameters> ();
		myBody = GetComponent<Rigidbody2D> ();
		// Reuses the camera shake assigned to TripSystem instead of holding its own field.
		camShake = trip.cameraShake;
	}
	
	public void startRoy() {
		myBody.isKinematic = false;
		logicSystems.SetActive (true);
		fxSystem.SetActive (true);
		colliders.SetActive (true);
		controller.enabled = true;
		animParameters.enabled = true;
		soundControl.playLetsGo ();
	}
	public void enableInvincibility() {
		trip.enableInvincibility ();
	}
	public void disableInvincibility() {
		trip.disableInvincibility ();
	}
	public void enableSuperJump() {
		jumpSystem.enableSuperJump ();	
	}
	
	public void disableSuperJump() {
		jumpSystem.disableSuperJump ();
	}
	public void makeRoyTripBy(float velocityPercentage, string tripString) {
		trip.makeRoyTripBy (velocityPercentage, tripString);
	}
	public bool isGrounded() {
		return groundCheck.isGrounded ();	
	}
	public void killRoy(KillRoy.DeathType typeOfDeath) {
		// Death is applied once; kill calls made while Roy is already dead do nothing.
		if (!GameRules.royIsDead ()) {
			death.dieWith (typeOfDeath);
		}
	}
	public void enableEquip(royEquipment.EquipmentPart part, string state) {
		equipment.enablePartInState (part, state);
	}
	public void enableEquipAndGoBack(royEquipment.EquipmentPart part, string state) {
		equipment.enableSprite (part, state);
	}
	public void equipGoBack() {
		equipment.goBack ();
	}
	public void disableEquip(royEquipment.EquipmentPart part) {
		equipment.disable (part);
	}
	public bool isInvincible() {
		return trip.isInvincible ();
	}
	public void instantiateExplotion() {
		// Spawns the explosion 2 units ahead on x of Roy, then plays its sound and shakes the
		// camera.
		GameObject.Instantiate (explosion, transform.position + new Vector3 (2f, 0, 0), Quaternion.identity);
		soundControl.playExplotion ();
		camShake.shakeIt();
	}
}
