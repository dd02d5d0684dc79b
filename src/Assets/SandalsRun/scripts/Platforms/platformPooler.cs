/*
 * Keeps one cached platform instance per prefab index for each platform type, sized from the
 * PlatformSpawnLoader on the same object. Callers ask by type and index: an empty slot gets a new
 * cached instance, an inactive cached one is reset and reused, and if the cached one is still
 * active an extra uncached copy is made that destroys itself instead of returning to the pool.
 * deletePlatforms tears the pool down and unloads unused assets.
 */
using UnityEngine;

public class platformPooler : MonoBehaviour
{

    private PlatformSpawnLoader spawner;

    private GameObject[] normalPlatforms;
    private GameObject[] hazardPlatforms;
    private GameObject[] fruitPlatforms;
    private GameObject[] lanePlatforms;
    private GameObject[] caves;

    void Start()
    {
        this.resetPool();
    }

    public void deletePlatforms()
    {
        this.eraseEverythingIn(ref normalPlatforms);
        this.eraseEverythingIn(ref hazardPlatforms);
        this.eraseEverythingIn(ref fruitPlatforms);
        this.eraseEverythingIn(ref lanePlatforms);
        this.eraseEverythingIn(ref caves);

        GameResourceLoader.UnloadUnusedAssets();
    }

	//erase all gameObjects in a array
    private void eraseEverythingIn(ref GameObject[] array)
    {
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i] != null)
            {
                GameObject obj = array[i];
                childrenDestroyer script = obj.GetComponent<childrenDestroyer>();
                // Active platforms with a childrenDestroyer are not destroyed here but told to
                // destroy themselves later; on destroyWhenOutOfCamera that means destruction once
                // they leave the camera, so nothing vanishes in view. Inactive or plain ones are
                // destroyed at once.
                if (script && obj.activeSelf)
                {
                    script.canBeDestroyed();
                }
                else
                {
                    Destroy(array[i]);
                }
            }
        }
    }

    public void resetPool()
    {
        this.spawner = this.GetComponent<PlatformSpawnLoader>();

        // Each pool array is parallel to the spawner's matching prefab array, so an index valid
        // there is valid here; any other index throws.
        normalPlatforms = new GameObject[spawner.normalPlatforms.Length];
        hazardPlatforms = new GameObject[spawner.hazardPlatforms.Length];
        fruitPlatforms = new GameObject[spawner.fruitPlatforms.Length];
        lanePlatforms = new GameObject[spawner.lanePlatforms.Length];
        caves = new GameObject[spawner.caves.Length];

    }

	//get a Platform, 
    public GameObject getPlatformFrom(int index, GameObject platform, Vector3 newPosition, PlatformType type)
    {
        switch (type)
        {
            case PlatformType.NORMAL:
                return this.platformFromArray(ref normalPlatforms, index, platform, newPosition);
            case PlatformType.HAZARD:
                return this.platformFromArray(ref hazardPlatforms, index, platform, newPosition);
            case PlatformType.FRUIT:
                return this.platformFromArray(ref fruitPlatforms, index, platform, newPosition);
            case PlatformType.LANE:
                return this.platformFromArray(ref lanePlatforms, index, platform, newPosition);
            case PlatformType.CAVE:
                return this.platformFromArray(ref caves, index, platform, newPosition);
            // Any type not listed falls back to the normal pool.
            default:
                return this.platformFromArray(ref normalPlatforms, index, platform, newPosition);
        }
    }

    private GameObject platformFromArray(ref GameObject[] goArray, int index, GameObject platform, Vector3 newPosition)
    {
        GameObject returnObject = goArray[index];

        if (returnObject == null)
        {
            //create and store it
            returnObject = Instantiate(platform, newPosition, Quaternion.identity);

            //store it if cached is null
            goArray[index] = returnObject;
        }
        else if(returnObject.activeSelf)
        { 
            //create a new object, but don't store!
            returnObject = Instantiate(platform, newPosition, Quaternion.identity);

            // The extra copy is not cached, so it must be destroyed rather than deactivated when
            // it leaves the camera; a deactivated copy would never be handed out again.
            destroyWhenOutOfCamera destroyer = returnObject.GetComponent<destroyWhenOutOfCamera>();

            if (destroyer)
                destroyer.deactivate = false; //this has to be destroyed

        }
        else
        {
        
            //has to reset the platform
            resetable[] elem = returnObject.GetComponentsInChildren<resetable>(true);
            // Resetting before the move and activation lets each resetable restore its start state
            // while the platform is still hidden.
            foreach (resetable each in elem)
            {
                each.reset();
            }

            //change the position
            returnObject.transform.position = newPosition;

            returnObject.SetActive(true);
        }

        return returnObject;
    }



    public GameObject checkAndGet(string path, int index, PlatformType type)
    {
        switch (type)
        {
            case PlatformType.NORMAL:
                return this.checkAndGetFromArray(path, index, ref normalPlatforms);
            case PlatformType.HAZARD:
                return this.checkAndGetFromArray(path, index, ref hazardPlatforms);
            case PlatformType.FRUIT:
                return this.checkAndGetFromArray(path, index, ref fruitPlatforms);
            case PlatformType.LANE:
                return this.checkAndGetFromArray(path, index, ref lanePlatforms);
            case PlatformType.CAVE:
                return this.checkAndGetFromArray(path, index, ref caves);
            default:
                return this.checkAndGetFromArray(path, index, ref normalPlatforms);
        }
    }

	//get or generate a new Platform from the path.
    private GameObject checkAndGetFromArray(string path, int index, ref GameObject[] array)
    {
        GameObject gameObject = array[index];
		
		bool doNotAssignNew = false;
		
        if (gameObject == null) //not in array, need to create.
        {
            GameObject aLoadedObject = GameResourceLoader.Load(path);
            gameObject = Instantiate(aLoadedObject, Vector3.zero, Quaternion.identity);
            array[index] = gameObject;
			// Marks the freshly created instance so the active check below does not treat it as an
			// on-screen platform and clone it again.
			doNotAssignNew = true;
        }
        else if (!gameObject.activeSelf)
        {
            //has to reset the platform
            resetable[] elem = gameObject.GetComponentsInChildren<resetable>(true);
            foreach (resetable each in elem)
            {
                each.reset();
            }
        }

        PlatformData data = gameObject.GetComponent<PlatformData>();

        // Shifts the platform so its left connection point lands on PlatformSpawnLoader.lastPoint:
        // with lastPoint (100, 2), xLeft -8 and yLeft 1, the platform goes to (108, 1).
        Vector3 refPoint = new Vector3(-data.xLeft, -data.yLeft);

        Vector3 newPosition = PlatformSpawnLoader.lastPoint + refPoint;
		
		if (gameObject.activeSelf && !doNotAssignNew) {
			// The cached instance is still in use, so a new uncached one is loaded from the path
			// and marked for destruction when it leaves the camera.
			gameObject = Instantiate (GameResourceLoader.Load(path), newPosition, Quaternion.identity);

			destroyWhenOutOfCamera destroyer = gameObject.GetComponent<destroyWhenOutOfCamera> ();

			if (destroyer)
				destroyer.deactivate = false;
		}

		gameObject.transform.position = newPosition;

        gameObject.SetActive(true);

        return gameObject;
    }

}
