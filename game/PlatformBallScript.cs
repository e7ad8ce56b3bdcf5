/*
 * While touching an object named Platform or Base, takes that object's x velocity and adds
 * relative torque about an axis derived from it, scaled by that speed.
 */
using UnityEngine;

[System.Serializable]
public class PlatformBallScript : MonoBehaviour {
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  OnCollisionStay ( Collision other  ){
		
		if(other.gameObject.name == "Platform" || other.gameObject.name == "Base")
		{
			Vector3 newVelocity = new Vector3();
			Vector3 friendlyVelocity = other.rigidbody.velocity;
			    
			friendlyVelocity.y = 0;
			friendlyVelocity.z = 0;
			
			// Crossing an x-only vector with up gives a z axis. For example, velocity (2,0,0)
			// gives axis (0,0,1) and torque (0,0,-2). Zero velocity gives no torque.
			newVelocity = Vector3.Cross(friendlyVelocity, Vector3.up * collider.bounds.extents.y).normalized;
			
			this.rigidbody.AddRelativeTorque(-newVelocity * friendlyVelocity.magnitude);
			
			print (friendlyVelocity.magnitude);
		}
	}
}
