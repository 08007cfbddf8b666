/*
 * Reparents a transform under a target and resets its local position, rotation and scale to
 * identity.
 */
using UnityEngine;

public static class ExtendMethod
{	
	public static void SetMountPoint(this Transform tran, Transform target)
	{
		tran.parent = target;
		tran.localPosition = Vector3.zero;
		tran.localRotation = Quaternion.identity;
		tran.localScale = Vector3.one;
	}
}
