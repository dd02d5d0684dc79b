/*
 * Keeps a list of registered givePoints objects and notifies every one of them when the magnet is
 * switched on or off. The static methods reach the component through the instance set in Start.
 * That means they need Start to have run.
 */
using UnityEngine;
using System.Collections.Generic;

public class MagnetFruitsPowerup : MonoBehaviour {

	List<givePoints> observers;
	bool magnet;
	static MagnetFruitsPowerup instance;
	
	void Start () {
		instance = this;
		magnet = false;
		observers = new List<givePoints>();
	}
	
	public static bool isMagnetized()
	{
		return instance.magnet;
	}
	
	public static void addObserver(givePoints observer)
	{
		instance.observers.Add(observer);
	}
	
	public static void removeObserver(givePoints observer)
	{
		instance.observers.Remove(observer);
	}
	
	public static void staticEnableMagnet()
	{
		instance.enableMagnet();
	}
	
	/// <summary>
	/// Only observers registered at this moment are told to magnetise; the magnet flag lets objects
	/// added later check the state.
	/// </summary>
	public void enableMagnet()
	{
		foreach(givePoints i in observers)
		{
			i.Magnetize();
		}
		magnet = true;
	}
	
	public void disableMagnet()
	{
		foreach(givePoints i in observers)
		{
			i.Demagnetize();
		}
		magnet = false;
	}
}
