/*
 * Drops a block by a fixed distance every physics step until it reaches stopfalling, and removes
 * it once it is below -10, skipping all of this while the game is paused.
 */
using UnityEngine;

public class BlockGravity : MonoBehaviour {
	/** Gravity modification script for falling blocks */

	////has the block reached the ground?
	public bool hitground;
	////how fast is that?
	public float gravity = 1.0f;
	////where is the ground
	public float stopfalling = -100f;
	
	
	void Awake() {
			gameObject.layer = LayerMask.NameToLayer("Ground");
	}
	
	void FixedUpdate () {
		
		if(!GameManager.Pause) {
			if(!hitground) {
				// Moves gravity units per fixed step, so fall speed depends on the physics
				// timestep.
				transform.position = new Vector3(transform.position.x,transform.position.y-gravity,transform.position.z);
				
				if(transform.position.y <= stopfalling) {
					transform.position = new Vector3(transform.position.x,stopfalling,transform.position.z);
					hitground = true;
				}
			}
			//destroy blocks that fell off the bottom of the screen
			if(transform.position.y< -10f) {
				Destroy(gameObject);
			}
		}
	}
}
