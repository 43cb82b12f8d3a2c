/*
 * Copies the secondary camera's rotation onto this object once at start.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour 
{
	void Start()
	{
		transform.rotation = GameObject.FindGameObjectWithTag(Tags.secondaryCamera).transform.rotation;
	}
}
