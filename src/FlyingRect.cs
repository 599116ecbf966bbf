/*
 * Raises RectHit, with this object as sender and EventArgs.Empty, when a collider named
 * FuseCollider enters this trigger.
 */
using System;
using UnityEngine;

public class FlyingRect : MonoBehaviour {
    public event EventHandler RectHit;
	
	void OnTriggerEnter(Collider other) {
		if(other.name == "FuseCollider") {
			OnRectHit(EventArgs.Empty);
		}
	}
    
    protected virtual void OnRectHit(EventArgs e) {
        if (RectHit != null)
            RectHit(this, e);
    }
}
