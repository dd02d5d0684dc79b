/*
 * Trigger that switches the camera's rain on or off, according to rainOn, the first time Roy's
 * feet, top or body collider enters; later entries are ignored.
 */
using UnityEngine;

public class changeWeather : MonoBehaviour
{
    public bool rainOn;

	private makeItRain rain;
	private bool toggled;

	void Start ()
    {
		rain = Camera.main.GetComponentInChildren<makeItRain>();
	}
	
	
	void OnTriggerEnter2D (Collider2D other)
    {
		bool otherIsRoy = other.CompareTag("FeetCollider") || other.CompareTag("TopCollider") || other.CompareTag("Player");
		
		if(otherIsRoy && !toggled)
        {
			toggled = true;
			rain.setRain(rainOn);
		}
	}
}
