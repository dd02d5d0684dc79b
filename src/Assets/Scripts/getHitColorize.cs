/*
 * Fades every child sprite toward colorWhenHit and back in repeating cycles after a hit. gotHit
 * starts the cycle 0.3 seconds later through Invoke. stopColoring snaps sprites to the colours
 * captured in Start and asks the running cycle to end.
 */
using UnityEngine;

public class getHitColorize : MonoBehaviour {
	public float lerpStep = 0.01f;
	public Color colorWhenHit;
	
	private SpriteRenderer[] sprites;
	private Color[] originalColors;
	private float lerpTimer;
	private bool colorizing;
	private bool shouldGoBack;
	private bool stopColorizing;
	
	void Awake () {
		sprites = GetComponentsInChildren<SpriteRenderer> (true);
	}
	void Start () {
		originalColors = new Color[sprites.Length];
		for (int i = 0; i < sprites.Length; i++) {
			Color spriteColor = sprites[i].color;
			originalColors[i] = spriteColor;
		}
		lerpTimer = 0;
	}
	void Update () {
		if (colorizing) {
			// The step is added per frame, not per second, so at 0.01 each half-cycle lasts about
			// 100 frames.
			lerpTimer += lerpStep;
			if (lerpTimer > 1) {
				// A stop request ends the loop only when a return phase has just finished;
				// otherwise the direction flips and the loop stops after the next return phase.
				if ( shouldGoBack && stopColorizing ) {
					colorizing = false;
					stopColorizing = false;
					return;
				}
				shouldGoBack = !shouldGoBack;
				lerpTimer = 0;
			}
			if ( shouldGoBack ) {
				for (int i = 0; i < sprites.Length; i++) {
					// Lerping from the current colour with a growing factor speeds up as the phase
					// goes on and reaches the target when the factor hits 1.
					sprites[i].color = Color.Lerp (sprites[i].color, originalColors[i], lerpTimer);
				}
			} else {
				for ( int i = 0; i < sprites.Length; i++ ) {
					sprites[i].color = Color.Lerp(sprites[i].color, colorWhenHit, lerpTimer);
				}			
			}
		}
	}
	public void gotHit() {
		// A stopColoring call within the next 0.3 seconds does not cancel this, since colorizing
		// is still false then and startColorize clears any stop request.
		Invoke ("startColorize", 0.3f);
	}
	private void startColorize() {
		colorizing = true;
		lerpTimer = 0;
		shouldGoBack = false;
		stopColorizing = false;
	}
	public void stopColoring() {
		if (colorizing) {
			stopColorizing = true;
		}
		for (int i = 0; i < sprites.Length; i++) {
			sprites[i].color = originalColors[i];
		}
	}
}
