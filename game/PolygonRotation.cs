/*
 * Spins the object about its local z axis at rotationSpeed degrees per second, 9 by default.
 */
using UnityEngine;

[System.Serializable]
public class PolygonRotation : MonoBehaviour {
	public int rotationSpeed;
	
	public PolygonRotation (){
		this.rotationSpeed = 9;
	}
	
	public virtual void  FixedUpdate (){
		this.transform.Rotate(Vector3.forward * (rotationSpeed * Time.deltaTime));
	}
}
