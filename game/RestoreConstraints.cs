/*
 * When UnfreezeConst is set, the next Update replaces the rigidbody's constraints with z position
 * and x/y rotation frozen, then clears the flag so this runs once.
 */
using UnityEngine;

[System.Serializable]
public class RestoreConstraints : MonoBehaviour {
	public bool UnfreezeConst;
	
	public virtual void  Update (){
		if(UnfreezeConst)
		{
			UnFreeze();
		}
	}
	
	public virtual void  UnFreeze (){
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		Debug.Log("Unfreezed Constraints");
		UnfreezeConst = false;
	}
}
