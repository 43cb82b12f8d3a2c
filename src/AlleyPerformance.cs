/*
 * Averages frame-rate samples and, once an average falls below 29 fps, fades out and switches off
 * the reflective alley floors. Each PerformanceIssue call adds one FPSCounter sample, and
 * DisableReflection then repeats every half second.
 */
using UnityEngine;
using AlleyCat;

public class AlleyPerformance : MonoBehaviour
{
	const int _timerThreshold = 4;
	float fpsThreshold;
	bool _disabled = false;
	float _fpsAverage = 0;
	int _timer = 0;
	float _dimmerSpeed = 0.5f;

	const int _TextureResizeLimit = 3;
	int _textureResizeCounter = 0;

	void Start ()
	{
		fpsThreshold = 29;
	}

	public void PerformanceIssue ()
	{
		if (!_disabled && !GameState.instance.IsPaused) {
				_timer++;
				_fpsAverage += GetComponent<FPSCounter> ().FramesPerSecond;
				if (_timer > _timerThreshold) {
						// The sum holds _timerThreshold + 1 samples when this runs: for example
						// 30, 28, 27, 29 and 26 sum to 140, which averages 28, below 29, so the
						// fade starts.
						if ((_fpsAverage / (_timerThreshold + 1)) < fpsThreshold) {
								InvokeRepeating ("DisableReflection", 0, _dimmerSpeed);
						}
						_fpsAverage = 0;
						_timer = 0;
				}
		}
	}

	void LowerReflectionResolution ()
	{
		if (_textureResizeCounter > _TextureResizeLimit) {
			InvokeRepeating ("DisableReflection", 0, _dimmerSpeed);
			return;
		}

		GameObject[] floors = GameObject.FindGameObjectsWithTag (Tags.alleyFloor);
		for (int i = 0; i < floors.Length; i++) {
			if (floors [i].GetComponent<MirrorReflection> ()) {
				floors [i].GetComponent<MirrorReflection> ().m_TextureSize /= 2;
			}
		}
		_textureResizeCounter++;
	}

	void DisableReflection ()
	{
		// Setting this stops further sampling in PerformanceIssue, so the repeating fade is
		// started only once.
		_disabled = true;
		GameObject[] floors = GameObject.FindGameObjectsWithTag (Tags.alleyFloor);
		for (int i = 0; i < floors.Length; i++) {
			if (floors [i].GetComponent<Renderer> ()) {
				// Alpha drops by 0.01 per tick, so starting from 1.0 it goes below 0 after about
				// 100 ticks, roughly 50 seconds. Then the mirror and renderer are switched off,
				// and CancelInvoke stops every repeating call on this component.
				if (floors [i].GetComponent<Renderer> ().material.GetFloat ("_ReflectionAlpha") < 0) {
					if (floors [i].GetComponent<MirrorReflection> ()) {
						floors [i].GetComponent<MirrorReflection> ().enabled = false;
					}
					floors [i].GetComponent<Renderer> ().enabled = false;
					CancelInvoke ();
				} else {
					floors [i].GetComponent<Renderer> ().material.SetFloat ("_ReflectionAlpha", floors [i].GetComponent<Renderer> ().material.GetFloat ("_ReflectionAlpha") - 0.01f);
				}
			}
		}
	}
}
