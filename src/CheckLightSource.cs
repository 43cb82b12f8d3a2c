/*
 * In Awake, creates the alley light prefab only when no object named "AlleyLight" is found.
 */
using UnityEngine;

public class CheckLightSource : MonoBehaviour
{
    public GameObject _alleyLightPrefab;
    
	void Awake () 
    {
        if(GameObject.Find ("AlleyLight"))
        {
            
        }
        else
        {
            Instantiate( _alleyLightPrefab );
        }
	}

}
