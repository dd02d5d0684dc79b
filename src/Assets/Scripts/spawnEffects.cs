/*
 * Spawns short-lived effect objects at targetPos, recycling them from a fixed-size ring per effect
 * type. The first maxEffectsAlive spawns of a type instantiate the prefab; after that, each spawn
 * reuses the oldest object in that ring. The game-start effect is instantiated anew each time and
 * is not pooled.
 */
using UnityEngine;

public class spawnEffects : MonoBehaviour
{
	public enum EffectType { RUN, JUMP, LAND, SLIDE, GAMESTART }

	public Transform targetPos;
	public int maxEffectsAlive;
	
	public GameObject run;
	public GameObject jump;
	public GameObject land;
	public GameObject slide;
	public GameObject gameStart;

	private GameObject[] runEffects;
	private GameObject[] jumpEffects;
	private GameObject[] landEffects;
	private GameObject[] slideEffects;
	
	private int currentRunEffect;
	private int currentJumpEffect;
	private int currentLandEffect;
	private int currentSlideEffect;
	// Use this for initialization
	void Start () {
	    // maxEffectsAlive must be at least 1; with 0 the arrays are empty and the first spawn
	    // indexes past their end.
	    runEffects = new GameObject[maxEffectsAlive];
	    jumpEffects = new GameObject[maxEffectsAlive];
	    landEffects = new GameObject[maxEffectsAlive];
	    slideEffects = new GameObject[maxEffectsAlive];

	    currentRunEffect = 0;
	    currentJumpEffect = 0;
	    currentLandEffect = 0;
	    currentSlideEffect = 0;

	}
	
	private void spawnEffect(EffectType type)
	{
	    switch(type)
	    {
	        case EffectType.JUMP:
	            {
	                getObjectFrom(ref jumpEffects, ref currentJumpEffect, ref jump);
	                break;
	            }
	        case EffectType.LAND:
	            {
	                getObjectFrom(ref landEffects, ref currentLandEffect, ref land);
	                break;
	            }
	        case EffectType.SLIDE:
	            {
	                getObjectFrom(ref slideEffects, ref currentSlideEffect, ref slide);
	                break;
	            }
	        case EffectType.RUN:
	            {
                    getObjectFrom(ref runEffects, ref currentRunEffect, ref run);
	                break;
	            }
	        case EffectType.GAMESTART:
	            {
                    Instantiate(gameStart, targetPos.position, Quaternion.identity);
                    break;
	            }

	    }
	}

	/// <summary>
	/// The ref parameters let one helper advance the caller's own index field.
	/// </summary>
	private void getObjectFrom(ref GameObject[] array, ref int position, ref GameObject prefab)
	{
	    if (array[position] == null)
	    {
	        GameObject spawnedEffect = Instantiate(prefab, targetPos.position, Quaternion.identity);
	        array[position] = spawnedEffect;
	    }
	    else
	    {
            // Reuse reactivates the object, moves it to the target and rebinds its Animator,
            // resetting it to its initial state; the prefab therefore needs an Animator.
            array[position].SetActive(true);
            array[position].transform.position = targetPos.position;
	        array[position].GetComponent<Animator>().Rebind();
	    }
        // Wraps around: with maxEffectsAlive 3, the fourth spawn reuses slot 0.
        position++;
        if (position >= array.Length)
        {
            position = 0;
        }
	}
}
