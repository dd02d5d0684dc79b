/*
 * Fires a projectile once the player enters the trigger. It shoots up to two times, spaced by
 * timeBetweenShots, at heights that cycle through the objectives. Each shot starts the cannoneer
 * animation, and the projectile is spawned 0.2 s later. The projectile appears 30 units ahead of
 * the player's x position at the target's y. reset rearms the trigger and clears the shot count.
 */
using UnityEngine;

public class shootAtObjectPosition : resetable {
	
	public Animator cannoneerAnimator;
	public Transform[] objectives;
	public GameObject thingToShoot;
	private Transform roy;
	private float timer;
	private int shotsTaken;
	private bool canShot;
	private int shootPosition;
	public float timeBetweenShots = 1.5f;
	private int maxShots = 2;
	
	// Use this for initialization
	void Start () {
		canShot = false;
		timer = 0.0f;
		shotsTaken = 0;
		shootPosition = 0;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if(timer > timeBetweenShots && canShot && shotsTaken<maxShots)
		{
			timer = 0.0f;
			shotsTaken++;
			// The index advances before shooting, so with several objectives the first shot uses
			// objectives[1]. It wraps back to 0 past the end.
			shootPosition++;
			if(shootPosition>=objectives.Length)
			{
				shootPosition = 0;
			}
			shootThat();
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		bool roytrigger = other.CompareTag("FeetCollider") || other.CompareTag ("TopCollider") || other.CompareTag("Player");
		// Only the first player collider to enter is recorded; later entries are ignored until
		// reset.
		if(roytrigger && !canShot)
		{
			canShot = true;
			roy = other.gameObject.transform;
		}
	}
	
	void shootThat(){
		cannoneerAnimator.SetTrigger("shoot");
		// The delay gives the shoot animation time to play before the projectile appears.
		Invoke("instantiateObject",0.2f);
	}
	
	void instantiateObject(){
		Transform target = objectives[shootPosition];
		Instantiate (thingToShoot, new Vector3(roy.position.x +30f, target.position.y,0), Quaternion.identity);
	}
	
	public override void reset ()
	{
		// shootPosition is left as it was, so the target cycle carries on after a reset.
		shotsTaken = 0;
		timer = 0.0f;
		canShot = false;
	}
}
