/*
 * Shows "Try Again Tomorrow" on the IncentivisedAdMessage text and clears it a second later. The
 * static ShowMessage only raises a flag, and an instance's Update turns that flag into the
 * clearing coroutine.
 */
using System.Collections; 
using System.Collections.Generic; 
using UnityEngine; 
using UnityEngine.UI; 
public class AdMessage : MonoBehaviour { 
	
	public static Text msg; 
	
	static bool Shown = false; 
	
	static bool fadeDone = false; 
	
	public static GameObject obj = null; 
	
	static Color alpha;
	
	// Use this for initialization 
		void Start () {
		} 
	
	// Update is called once per frame 
		void Update () { 
		
		// The flag is reset first, so one ShowMessage call starts just one clearing coroutine.
		if (Shown) {
			Shown = false; 
			alpha = msg.color; 
			StartCoroutine (Fader ()); 
		} 
	} 
	
	public static void ShowMessage () { 
		obj = GameObject.Find ("IncentivisedAdMessage"); 
		msg = obj.GetComponent<Text>(); 
		msg.text = "Try Again Tomorrow"; 
		Shown = true; 
	} 

	public void FaderStarter () {} 

	IEnumerator Fader () { 
	
		yield return new WaitForSeconds(1); 
		msg.text = string.Empty; 
	} 
} 
