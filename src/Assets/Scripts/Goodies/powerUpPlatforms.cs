/*
 * Every cooldown seconds, asks the sibling PlatformSpawnLoader to use a power-up. It supplies a
 * random platform name from platforms on request, and each request restarts the countdown.
 * platforms needs at least one entry.
 */
using UnityEngine;

public class powerUpPlatforms : MonoBehaviour
{
    public float cooldown;
    public string[] platforms;

    PlatformSpawnLoader theSpawner;
    float timer = 0f;

	void Start ()
    {
        theSpawner = GetComponent<PlatformSpawnLoader>();
        timer = 0f;
	}

    void Update ()
    {
        timer += Time.deltaTime;
        // The comparison is strict, so with a cooldown of 10 the first call comes on the first
        // frame after 10 s have passed.
        if(timer > cooldown)
        {
            timer = 0;
            theSpawner.usePowerUp();
        }
	}

    public string powerUpPlatform()
    {
        timer = 0;
        int chosen = Random.Range(0, platforms.Length);
        return platforms[chosen];
    }

}
