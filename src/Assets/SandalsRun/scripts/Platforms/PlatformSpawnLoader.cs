/*
 * Keeps the active scenario's platforms spawned ahead of the camera as one chain. Each frame
 * Update spawns until the chain's end, lastPoint, is 40 units past the camera's right edge.
 * spawnNextPlatform picks the kind, spawnFrom or spawnPowerUpPlatform gets an instance, and placed
 * colours it and moves lastPoint to its right end. usePowerUp, useLanes and newScenario only set
 * flags that the next spawn reads.
 */
using UnityEngine;

public class PlatformSpawnLoader : MonoBehaviour
{

    /// <summary>
    /// Shared by all loaders, so a newly active loader continues the chain where the previous one
    /// stopped; classStarted lets only the first activation set it from a transform.
    /// </summary>
    public static Vector3 lastPoint;
    public static bool classStarted;

    //paths in Resources
    public string[] normalPlatforms;
    public string[] hazardPlatforms;
    public string[] fruitPlatforms;
    public string[] lanePlatforms;
    public string[] caves;

    public LevelType levelType;
    public LoopSelector loopSelector;
    public backgroundLoader background;
    public Color newColor;
    public float scenarioTime;

    private platformPooler pooler;
    private powerUpPlatforms powerUps;
    private bool activeSpawner;
    private bool powerUpNext;
    private bool caveNext;
    private float laneTimer;
    private float timer;

    void Awake()
    {
        pooler = this.GetComponent<platformPooler>();
        powerUps = this.GetComponent<powerUpPlatforms>();
    }

    void Update()
    {
        if (GameRules.royIsDead() || !activeSpawner)
            return;

        if (GameRules.gameStarted())
            timer += Time.deltaTime;

        if (laneTimer > 0)
            laneTimer -= Time.deltaTime;

        float cameraExtra = 40;
        float spawnUntilX = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, -10)).x + cameraExtra;
        while (activeSpawner && lastPoint.x < spawnUntilX)
        {
            this.spawnNextPlatform();
        }
    }

    private void spawnNextPlatform()
    {
        // Priority order: a requested power-up first, then a cave (requested, or scenario time
        // passed, which also resets the timer and changes scenario), then lanes while the lane
        // timer runs, else a random kind.
        if (powerUpNext)
        {
            powerUpNext = false;
            this.spawnPowerUpPlatform();
        }
        else if (caveNext || timer > scenarioTime)
        {
            caveNext = false;
            timer = 0;
            this.spawnFrom(PlatformType.CAVE);
            spawnerHandler.instance.changeScenario();
        }
        else if (laneTimer > 0)
        {
            this.spawnFrom(PlatformType.LANE);
        }
        else
        {
            // Random.Range with ints excludes the top, so this gives 0, 1 or 2: NORMAL, HAZARD or
            // FRUIT, never LANE or CAVE.
            this.spawnFrom((PlatformType)Random.Range(0, 3));
        }
    }

    private void spawnFrom(PlatformType type)
    {
        string[] paths = this.pathsOf(type);
        // Each path array must be non-empty; the chosen index goes to the pooler together with the
        // path.
        int index = Random.Range(0, paths.Length);
        GameObject platform = pooler.checkAndGet(paths[index], index, type);
        this.placed(platform);
    }

    //power-up platforms are not pooled
    private void spawnPowerUpPlatform()
    {
        GameObject loaded = GameResourceLoader.Load(powerUps.powerUpPlatform());
        PlatformData data = loaded.GetComponent<PlatformData>();
        // Offsets by the prefab's left anchor so that anchor lands on lastPoint.
        Vector3 spawnPoint = lastPoint + new Vector3(-data.xLeft, -data.yLeft);
        GameObject platform = Instantiate(loaded, spawnPoint, Quaternion.identity);
        this.placed(platform);
    }

    private void placed(GameObject platform)
    {
        changeColorOfChildren coc = platform.GetComponent<changeColorOfChildren>();
        if (coc)
            coc.colorize(newColor);

        PlatformData data = platform.GetComponent<PlatformData>();
        // The right anchor in world space becomes the next start: an unscaled, unrotated 30-wide
        // platform at x 100 with yRight 0 moves lastPoint to (130, 0).
        lastPoint = platform.transform.TransformPoint(new Vector3(data.xRight, data.yRight));
    }

    private string[] pathsOf(PlatformType type)
    {
        switch (type)
        {
            case PlatformType.HAZARD:
                return hazardPlatforms;
            case PlatformType.FRUIT:
                return fruitPlatforms;
            case PlatformType.LANE:
                return lanePlatforms;
            case PlatformType.CAVE:
                return caves;
            default:
                return normalPlatforms;
        }
    }

    public void usePowerUp()
    {
        powerUpNext = true;
    }

    public void useLanes(float time)
    {
        laneTimer = time;
    }

    public void newScenario()
    {
        caveNext = true;
    }

    public void setAsActiveSpawner(bool first = false)
    {
        activeSpawner = true;
        timer = 0;
        background.load();

        if (!classStarted)
        {
            lastPoint = transform.position;
            classStarted = true;
        }

        // The first activation skips the music change.
        if (!first)
        {
            this.activateMusic();
        }
    }

    public void setAsInactiveSpawner()
    {
        activeSpawner = false;
        background.unload();

        pooler.deletePlatforms();
        pooler.resetPool();
    }

    public void activateMusic()
    {
        loopSelector.changeTrackTo(levelType);
    }
}
