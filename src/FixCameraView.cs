using UnityEngine;

public class FixCameraView : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () {
		// Field of view is fixed at 40 degrees at start, overriding any scene setting.
		gameObject.GetComponent<Camera>().fieldOfView = 40;
	}
}
