/*
 * Counts a power-up's duration down by one each second and logs what remains. It prints "LOW" and
 * stops once five or fewer remain.
 */
using UnityEngine;
using System.Collections;

public class LowPowerUpEffect : MonoBehaviour {
	
	public roySystemsInterface royInterface;
	public GameObject powerUpEffect;
	float powerUpTime;

	void Start () {
		royInterface = GetComponentInParent<roySystemsInterface>();
	}
	
	public void startPowerUpTimer(float duration)
	{
		powerUpTime = duration;
		// Stopping coroutines first makes a new duration replace any running countdown.
		StopAllCoroutines();
		StartCoroutine(PowerUpTimer());
	}
	
	IEnumerator PowerUpTimer()
	{
		while(powerUpTime>0)
		{
			// A duration of 8 logs 7, 6 and 5 a second apart, then "LOW"; StopAllCoroutines also
			// ends this coroutine.
			if(powerUpTime<=5)
			{
				print("LOW");
				StopAllCoroutines();
				yield return null;
			}
			powerUpTime--;
			print(powerUpTime);
			yield return new WaitForSeconds(1.0f);
		}
	}
}
