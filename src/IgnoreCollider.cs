/*
 * Turns off physics collisions between this object's collider and otherCollider, once, at start.
 */
using UnityEngine;

public class IgnoreCollider : MonoBehaviour {

    public Collider otherCollider;

	// Use this for initialization
	void Start () {

        Physics.IgnoreCollision(transform.collider,otherCollider);

	}

}
