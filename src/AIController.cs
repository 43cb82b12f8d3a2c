/*
 * Runs a computer bowler. On its turn it turns off player controls and puts the profile's texture
 * on the ball. When AITakeTurn is called, it reads the standing pins and has the AIPlayer profile
 * throw at the first standing pin's position. Start relies on the AIPlayer and PinManager set up
 * in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIController : MonoBehaviour
{
	/// <summary>
	/// Compared with the current player stored in PlayerPrefs to decide whether the AI owns the
	/// turn.
	/// </summary>
	private int AIPlayerNumber = 1;

	private AIPlayer AIProfile;

	private bool active;
	
	private int turnsTaken;

    /// <summary>
    /// Keys are pin numbers 1 to 10, so WhichSide throws KeyNotFoundException for any other number.
    /// </summary>
    private Dictionary<int, Location> pinLocations = new Dictionary<int, Location>();

    private ThrowWeight throwWeight;

	private GameObject bowlingBall;

	private PinManager pinManager;

    private List<Vector3> pinPositions;

	private bool firstShotTaken;

    public bool FirstShotTaken
	{
		// Write-only from outside; the controller also sets it after each throw and clears it when
		// the turn passes.
		set { firstShotTaken = value; }
	}

    private enum Location
    {
        Left,
        Center,
        Right,
		FarLeft,
		FarRight,
    }

    private struct ThrowWeight
    {
        public int Left, Center, Right, FarLeft, FarRight;

        public void Reset()
        {
            Left = Center = Right = FarLeft = FarRight = 0;
        }
    }

    private void Awake()
	{
		bowlingBall = GameObject.FindGameObjectWithTag(Tags.bowlingBall);

		pinManager = GameObject.FindGameObjectWithTag(Tags.pinCollection).GetComponent<PinManager>();

		SetupPinLocations();

		AIProfile = gameObject.AddComponent<AIPlayer>();
	}

	private void Start()
	{
		GameObject.FindGameObjectWithTag(Tags.alley).GetComponent<AlleySelection>().ApplySurvival(AIProfile.Alley);

		// Indices 0 to 9 line up with pin numbers 1 to 10.
		pinPositions = new List<Vector3>(pinManager.PinPositions());
	}

	public void Disable()
	{
		active = false;

		// The AIPlayer profile is destroyed before this controller, so neither component remains.
		DestroyImmediate(GetComponent<AIPlayer>());

		DestroyImmediate(this);
	}

	private void SetupPinLocations()
	{
		pinLocations.Add(1, Location.Center);
		pinLocations.Add(2, Location.Left);
		pinLocations.Add(3, Location.Right);
		pinLocations.Add(4, Location.Left);
		pinLocations.Add(5, Location.Center);
		pinLocations.Add(6, Location.Right);
		pinLocations.Add(7, Location.FarLeft);
		pinLocations.Add(8, Location.Left);
		pinLocations.Add(9, Location.Right);
		pinLocations.Add(10, Location.FarRight);
	}

	public void ActivateAITurn()
	{
		// When another player holds the turn, control returns to the human and the ball material
		// is restored. A repeat call while the AI holds the turn does nothing.
		if (PlayerPrefs.GetInt(SaveDataTags.currentPlayer) != AIPlayerNumber)
		{
			GameState.instance.ControlsEnabled = true;
			
			active = false;
			
			firstShotTaken = false;
			
			bowlingBall.GetComponent<TextureBowlingBall>().ApplyMaterial();

			return;
		}
		else if(active)
		{
			return;
		}

		bowlingBall.GetComponent<TextureBowlingBall>().ApplyTexture(AIProfile.BowlingBallName);

		GameState.instance.ControlsEnabled = false;

	    active = true;
	}
	

    public void AITakeTurn()
	{
		if(active)
		{
			PickShotType(pinManager.WhichPinsStanding());

            firstShotTaken = true;
		}
	}

	private void PickShotType(int[] pinsStanding)
	{        
        for (int idx = 0; idx < pinsStanding.Length; idx++)
        {
            WhichSide(pinsStanding[idx]);
        }

        // With all ten pins standing, false is passed; otherwise the stored flag is. If pin 3 is
        // the first standing pin, the throw aims at pinPositions[2].
        if(pinsStanding.Length == 10)
        {
			AIProfile.ThrowBall(pinPositions[pinsStanding[0] - 1], false);

            throwWeight.Reset();
        }
        
        else
        {
			AIProfile.ThrowBall(pinPositions[pinsStanding[0] - 1], firstShotTaken);

            throwWeight.Reset();
        }
    }

    // Figures out which side the pin is on
    private void WhichSide(int pin)
    {
            if (pinLocations[pin] == Location.Left)
            {
                    throwWeight.Left++;
            }
            else if (pinLocations[pin] == Location.Center)
            {
                    throwWeight.Center++;
            }
            else if (pinLocations[pin] == Location.Right)
            {
                    throwWeight.Right++;
            }
		    else if (pinLocations[pin] == Location.FarLeft)
            {
                throwWeight.FarLeft++;
		    }
		    else if (pinLocations[pin] == Location.FarRight)
            {
                    throwWeight.FarRight++;
            }
    } 
}
