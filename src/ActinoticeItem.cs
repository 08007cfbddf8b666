/*
 * An empty MonoBehaviour: Start and Update do nothing, and it keeps no state.
 */
using UnityEngine;

public class ActinoticeItem : MonoBehaviour 
{
	void Start () 
	{
	
	}

	void Update () 
	{
	
	}
}
