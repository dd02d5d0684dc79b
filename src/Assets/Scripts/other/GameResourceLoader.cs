/*
 * Static helpers around Unity's Resources API that load prefabs by path, preload folders and free
 * unused assets. The results of the bulk loads are not kept here.
 */
using UnityEngine;
using System.Collections;

public class GameResourceLoader : MonoBehaviour {
	
	public static void UnloadUnusedAssets()
	{
		Resources.UnloadUnusedAssets();
	}
	
	public static void LoadAllFrom(string path)
	{
		Resources.LoadAll(path);
	}
	
	public static void LoadAllAsyncFrom(string[] paths)
	{
		// Coroutines need a MonoBehaviour to run on, so the sequence runs on the spawnerHandler
		// instance.
		spawnerHandler.instance.StartCoroutine(asyncLoader(paths));
	}
	
	static IEnumerator asyncLoader(string[] paths)
	{
		// Each request is yielded before the next one starts, so paths load one at a time in array
		// order.
		for (int i = 0; i < paths.Length; i++)
		{
			ResourceRequest request = LoadAsync(paths[i]);
			yield return request;
		}
	}
	
	public static GameObject Load(string path)
	{
		return Resources.Load<GameObject>(path);
	}
	
	public static ResourceRequest LoadAsync(string path)
	{
		return Resources.LoadAsync<GameObject>(path);
	}
	
	
}
