/*
 * While following is on, places the camera at the target offset by the shared static controlx
 * sideways, lift upward and distance (−10) along Z, then aims it at the target.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraControl : MonoBehaviour
{
	public bool seguirTarget = true;
	public Transform target;
	[NonSerialized]
	public static int distance = -10;
	public float lift = 1.5f;
	[NonSerialized]
	public static int controlx;

	public virtual void Update()
	{
		if (seguirTarget)
		{
			transform.position = target.position + new Vector3(controlx, lift, distance);
			transform.LookAt(target);
		}
	}
}
