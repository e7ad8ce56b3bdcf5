/*
 * Spins the object about its local z axis at rotationSpeed degrees per second, 9 by default.
 */
using UnityEngine;

[System.Serializable]
public class MolinoRotation : MonoBehaviour {
	public int rotationSpeed;
	
	public MolinoRotation (){
		this.rotationSpeed = 9;
	}
	
	public virtual void  FixedUpdate (){
		this.transform.Rotate(Vector3.forward * (rotationSpeed * Time.deltaTime));
	}
}
