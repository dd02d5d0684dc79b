/*
 * A collectible (fruit, ring or other) that scores, records stats and animates when the player
 * touches it, or for magnetized fruit, when it has been pulled in. Fruit registers as an observer
 * of the golden-fruit and magnet power-ups, which switch it with PowerUp/PowerDown and
 * Magnetize/Demagnetize. It also matches their current state on Start and OnEnable. Each goodie
 * scores once until reset returns it to its starting spot and clears power-up effects. A parent
 * fruitPerfect, if present, is told about every grab.
 */
using UnityEngine;

public class givePoints : resetable
{
    public GoodieType type;

    const int FRUIT_VALUE = 1;
    const int RING_VALUE = 2;

    Vector3 originalPosition;

    /// <summary>
    /// Blocks any further grab, by touch or by magnet, until reset clears it.
    /// </summary>
    bool touched = false;
    bool poweredUp = false;
    bool magnetized = false;

    SpriteRenderer mySpriteRenderer = null;
    Sprite originalSprite = null;

    GameObject particles;

    AudioSource mySound;
    KeepScore keepScore = null;
    fruitComboKeeper fruitcombo;
    Animator myAnim;
    fruitPerfect perfect;

    public enum GoodieType { FRUIT, RING, OTHER};

    void Start()
    {
        touched = false;
        keepScore = GameObject.FindGameObjectWithTag("ScoreKeeper").GetComponent<KeepScore>();
        fruitcombo = GameObject.FindGameObjectWithTag("ScoreKeeper").GetComponent<fruitComboKeeper>();
        mySound = GetComponent<AudioSource>();
        myAnim = GetComponent<Animator>();
        perfect = GetComponentInParent<fruitPerfect>();
        // Takes the first SpriteRenderer found, which may be on this object itself; its starting
        // sprite is kept so PowerDown can restore it.
        mySpriteRenderer = GetComponentsInChildren<SpriteRenderer>()[0];
        originalSprite = mySpriteRenderer.sprite;
        // Local position is saved so that reset can undo the distance the magnet moved the goodie.
        originalPosition = transform.localPosition;
        

        if (type == GoodieType.FRUIT)
        {
            MagnetFruitsPowerup.addObserver(this);
            if (MagnetFruitsPowerup.isMagnetized())
            {
                Magnetize();
            }

            GoldenFruitsPowerUp.addObserver(this);
            if (GoldenFruitsPowerUp.isGoldenFruits()) {
                PowerUp();
            }
        }
    }

    /// <summary>
    /// Runs every physics step while inside the magnet collider and moves at most 0.35 units toward
    /// the player per step; a fruit 2 units away reaches the 0.1 grab radius in about 6 steps.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {

        if (other.CompareTag("MagnetCollider") && !touched && magnetized)
        {
            transform.position = Vector3.MoveTowards(transform.position, GameRules.roy().transform.position, 0.35f);
            if (Vector3.Distance(transform.position, GameRules.roy().transform.position) < 0.1f)
            {
                Grab();
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (touched) { return; }

        if (other.gameObject.CompareTag("FeetCollider") || other.gameObject.CompareTag("TopCollider"))
        {
            Grab();
        }
    }

    /// <summary>
    /// Scoring: fruit gives 1 point, or the golden multiplier while powered up; a ring gives 2;
    /// OTHER gives nothing.
    /// </summary>
    void Grab()
    {
        touched = true;

        switch (type)
        {
            case GoodieType.FRUIT:
                if (poweredUp)
                {
                    keepScore.givePoints(GoldenFruitsPowerUp.returnMultiplier());
                }
                else
                {
                    keepScore.givePoints(FRUIT_VALUE);
                }
                GameStats.fruitEated();
                fruitcombo.gotFruit();
                break;

            case GoodieType.RING:
                keepScore.givePoints(RING_VALUE);
                GameStats.ringGrabbed();
                break;

            case GoodieType.OTHER:
                break;
        }

        // Only a ring with its own AudioSource plays that source; every other case, including
        // OTHER and a ring without one, uses the shared fruit sound.
        if (mySound != null && type == GoodieType.RING) {
            mySound.Play();
        }
        else {
            soundControl.playFruitSound();
        }        
            
        if (myAnim)
        {
            myAnim.SetTrigger("grab");
        }

        if (perfect)
        {
            perfect.catchedOne();
        }
    }

    /// <summary>
    /// The early return prevents a second particle effect from stacking. The animator trigger is
    /// named after the current sprite, so each fruit sprite needs a matching trigger.
    /// </summary>
    public void PowerUp()
    {
        if (poweredUp)
        {
            return;
        }
        myAnim.SetTrigger(mySpriteRenderer.sprite.name);
        particles = Instantiate(Resources.Load("Prefabs/Effects/fruitPowerUp"), transform.position, Quaternion.identity, transform) as GameObject;
        myAnim.SetLayerWeight(1, 1);
        myAnim.SetLayerWeight(2, 1);

        poweredUp = true;
    }

    public void PowerDown()
    {
        if (!poweredUp)
        {
            return;
        }
        // The sprite is restored by hand because the powered-up animation layers may have swapped
        // it.
        mySpriteRenderer.sprite = originalSprite;

        Destroy(particles);
        
        myAnim.SetLayerWeight(1, 0);
        myAnim.SetLayerWeight(2, 0);

        poweredUp = false;
    }    

    public void Magnetize()
    {
        magnetized = true;
    }

    public void Demagnetize()
    {
        magnetized = false;
    }

    /// <summary>
    /// The goodie is moved back and re-armed first, then the power-up and magnet effects are
    /// cleared so it starts again as plain fruit.
    /// </summary>
    public override void reset()
    {        
        transform.localPosition = originalPosition;
        touched = false;

        PowerDown();
        Demagnetize();

        if (myAnim)
        {
            myAnim.ResetTrigger("grab");
            myAnim.SetTrigger("reset");
            myAnim.ResetTrigger("reset");
        }
    }

    /// <summary>
    /// Unregisters so the power-ups no longer call into a destroyed goodie.
    /// </summary>
    private void OnDestroy()
    {
        GoldenFruitsPowerUp.removeObserver(this);
        MagnetFruitsPowerup.removeObserver(this);
    }

    private void OnEnable()
    {
        // Later enables re-sync with any golden or magnet power-up that started while the goodie
        // was disabled.
        if(type == GoodieType.FRUIT && mySpriteRenderer) //Start sets up the first time
        {
            if (MagnetFruitsPowerup.isMagnetized())
            {
                Magnetize();
            }

            if (GoldenFruitsPowerUp.isGoldenFruits())
            {
                PowerUp();
            }
        }
    }
}
