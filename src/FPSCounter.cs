using UnityEngine;

public class FPSCounter : MonoBehaviour 
{
	
	int frameCount = 0;
	float nextUpdate = 0;
	float fps = 0;
	private float updateRate = 2.0f;
	
	public float FramesPerSecond
	{
		get { return fps; }
	}
	
	// Use this for initialization
	void Start() {
		Application.targetFrameRate = 30;
		// The first reading waits a whole interval.
		nextUpdate = Time.time + 1/updateRate;
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		frameCount++;
		if (Time.time > nextUpdate) 
		{
			// With a rate of 2 the count resets every half second, so the frame count is doubled
			// to give frames per second.
			nextUpdate = Time.time + 1/updateRate;
			fps = frameCount * (updateRate);
			frameCount = 0;			
			// The performance check runs at each reading and needs an AlleyPerformance component
			// on the same object.
			GetComponent<AlleyPerformance>().PerformanceIssue ();
		}
	} 
} // End Classname
