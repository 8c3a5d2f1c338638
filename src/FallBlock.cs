/*
 * Serializable settings for one row of falling blocks: the object to spawn and the count in
 * breite.
 */
using UnityEngine;

[System.Serializable]
public class FallBlock {
	/** Stores information about one row of falling blocks */
	
	//which gameobject to use
	public GameObject brickobj;
	
	//how many blocks on length 
	public int breite;
}
