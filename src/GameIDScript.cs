/*
 * A component with three Inspector-settable values, a string and two ints, and no behaviour.
 */
using UnityEngine;

public class GameIDScript : MonoBehaviour 
{
	public string gameID;
	public int numInArray;
	public int gameType;
}
