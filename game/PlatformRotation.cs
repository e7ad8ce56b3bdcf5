/*
 * Spins the object about its local x axis at rotationSpeed degrees per second, 9 by default.
 */
using UnityEngine;

[System.Serializable]
public class PlatformRotation : MonoBehaviour {
	public int rotationSpeed;
	
	public PlatformRotation (){
		this.rotationSpeed = 9;
	}
	
	public virtual void  FixedUpdate (){
		this.transform.Rotate(Vector3.right * (rotationSpeed * Time.deltaTime));
	}
}
