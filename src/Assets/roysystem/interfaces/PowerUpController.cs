/*
 * Starts and ends the player's timed power-ups: armor, double jump, golden fruits and magnet.
 * StartPowerUp may pick a random type, ends any running power-up, then turns on that type's
 * effect, equipment, animation and message. It starts a one-second coroutine timer and plays
 * shared feedback. StopPowerUp undoes the effect, restores equipment, plays the slow-down sound
 * and stops all coroutines on this component, which ends the timer. activePowerUpType remembers
 * the current type for the parameterless StopPowerUp that DeathSystem calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PowerUpController : MonoBehaviour
{
    public roySystemsInterface royInterface;
    public controlAnimationParameters royAnimParameters;
    public GoldenFruitsPowerUp goldenFruits;
    public MagnetFruitsPowerup magnetFruits;
    public shake camShake;
    public Animator powerUpTransition;
    public AnimationClip exitClip;
    public GameObject magnetEffect;
    public Animator powerUpMessageAnim;
    public Text powerUpMessageText;
    public AudioSource goFaster;
    public AudioSource goSlower;

    [Header("Armor")]
    public string armorTrigger;
    public float armorDuration;
    public float armorTimescale;
    public string armorMessage;

    [Header("Double Jump")]
    public string doubleJumpTrigger;
    public float doubleJumpDuration;
    public string doubleJumpMessage;

    [Header("Golden Fruits")]
    public string goldenFruitsTrigger;
    public float goldenFruitsDuration;
    public string goldenFruitsMessage;

    [Header("Magnet")]
    public string magnetTrigger;
    public float magnetDuration;
    public string magnetMessage;

    private PowerUpType activePowerUpType;
    private TimeManager tManager;
    private bool powerUpRunning;

    public void StartPowerUp(PowerUpType type, bool randomize)
	{
        if(randomize)
		{
            // The random index in 0..count-1 is cast directly to PowerUpType.
            int size = Enum.GetNames(typeof(PowerUpType)).Length;
            int pick = UnityEngine.Random.Range(0, size);
            type = (PowerUpType)pick;
        }

        // Stopping must come before StartCoroutine below, because StopPowerUp calls
        // StopAllCoroutines and would otherwise kill the new timer.
        if (powerUpRunning)
            StopPowerUp();

        switch (type)
		{
            case PowerUpType.ARMOR:
                                
                royInterface.enableInvincibility();
                TimeManager.changeTimeScale(armorTimescale);
                royInterface.enableEquipAndGoBack(royEquipment.EquipmentPart.SKIN, armorTrigger);
                royAnimParameters.powerUp();
                // Keeps the message animation at normal pace under the armor time scale: at a time
                // scale of 0.5 the animator speed becomes 2.
                powerUpMessageAnim.speed = 1 / Time.timeScale;
                powerUpMessageText.text = armorMessage;
                
                StartCoroutine(PowerUpTimer(type, armorDuration));
                break;
            case PowerUpType.DOUBLEJUMP:
                
                royInterface.enableSuperJump();
                royInterface.enableEquipAndGoBack(royEquipment.EquipmentPart.SHOES, doubleJumpTrigger);
                royAnimParameters.MegaJumpEffect(true);
                powerUpMessageText.text = doubleJumpMessage;

                StartCoroutine(PowerUpTimer(type, doubleJumpDuration));
                break;
            case PowerUpType.GOLDENFRUIT:
                
                goldenFruits.enableGoldenFruits();
                royInterface.enableEquipAndGoBack(royEquipment.EquipmentPart.MASK, goldenFruitsTrigger);
                royAnimParameters.powerUp();
                powerUpMessageText.text = goldenFruitsMessage;

                StartCoroutine(PowerUpTimer(type, goldenFruitsDuration));
                break;
            case PowerUpType.MAGNET:

                royInterface.enableEquipAndGoBack(royEquipment.EquipmentPart.HAT, magnetTrigger);
                magnetFruits.enableMagnet();
                magnetEffect.SetActive(true);
                powerUpMessageText.text = magnetMessage;
                
                StartCoroutine(PowerUpTimer(type, magnetDuration));
                break;
            default:
                print("Invalid power up type");
                break;
        }

        activePowerUpType = type;
        powerUpRunning = true;

        powerUpMessageAnim.SetTrigger("on");
        camShake.shakeIt();
        goFaster.Play();
        GameStats.powerUpCatched();
    }

    /// <summary>
    /// Each case undoes what the matching StartPowerUp case set up, including the armor time scale
    /// and message speed.
    /// </summary>
    public void StopPowerUp(PowerUpType type)
	{
        switch (type)
        {            
            case PowerUpType.ARMOR:

                TimeManager.backToUnity();
                royInterface.disableInvincibility();
                royAnimParameters.stopPower();
                powerUpMessageAnim.speed = 1;

                break;
            case PowerUpType.DOUBLEJUMP:

                royInterface.disableSuperJump();
                royAnimParameters.MegaJumpEffect(false);

                break;
            case PowerUpType.GOLDENFRUIT:

                goldenFruits.disableGoldenFruits();
                royAnimParameters.stopPower();

                break;
            case PowerUpType.MAGNET:

                magnetFruits.disableMagnet();
                magnetEffect.SetActive(false);

                break;
            default:
                print("Invalid power up type");
                break;
        }

        royInterface.equipGoBack();

        goSlower.Play();

        // This also ends the PowerUpTimer coroutine, even when the call comes from inside it.
        StopAllCoroutines();
        powerUpRunning = false;
    }

    public void StopPowerUp()
    {
        StopPowerUp(activePowerUpType);
    }

    /// <summary>
    /// Ticks once per scaled second. The transition flag turns off once the remaining time is
    /// within the exit clip's length, and the power-up stops when less than one second remains. For
    /// example, a duration of 5 with a 2 s clip gives "on" at 5, 4 and 3, "off" at 2 and 1, and a
    /// stop at 0, after five waits.
    /// </summary>
    IEnumerator PowerUpTimer(PowerUpType active, float duration)
    {
        float time = duration;

        while (time >= 0)
        {
            if (time <= exitClip.length)
                powerUpTransition.SetBool("on", false);
            else if (time > exitClip.length)
                powerUpTransition.SetBool("on", true);
            
            if (time < 1) {
                StopPowerUp(active);
            }

            time -= 1;
            yield return new WaitForSeconds(1);
        }
    }
}
