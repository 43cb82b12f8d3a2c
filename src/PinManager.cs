using System.Collections.Generic;
using ActionBowling;
using UnityEngine;

/// <summary>
/// Owns every pin tagged Tags.pin. It counts knocked pins, parks them out of play and stands them
/// back up.
/// </summary>
public class PinManager : MonoBehaviour
{
    #region Private Fields

    private GameObject[] pins;

    private int amountOfPins;

    private bool _isDisabled;

    //Amount of times that the program scans the pins
    private int scanAmount = 0;

    #endregion

    #region Methods
    #region Main Methods

    //Arrays of the pins is initialized
    private void Awake()
    {
        // Sorting by name keeps index i stable for each pin. WhichPinsStanding and
        // DisablePinIdicatorNumber(i) depend on that order. amountOfPins is fixed here, so pins
        // created later are never seen.
        pins = Utilities.FindGameObjectsWithTagAndSortByName(Tags.pin);
        amountOfPins = pins.Length;
    }

    //Intializes the position of every pin so that they can be reset,and sets them to enabled.
    public void SetupPins()
    {
        // Must run before RestandPins or ResetPins, because both read initialPosition.
        for (int i = 0; i < amountOfPins; i++)
        {
            pins[i].GetComponent<PinState>().initialPosition = pins[i].GetComponent<Transform>().position;
            pins[i].GetComponent<PinState>().isEnabled = true;
        }
    }

    /// <summary>
    /// Resets all the pins back to their initial positions and sets them to enabled.
    /// </summary>
    public void RestandPins()
    {
        // isKinematic is cleared before velocities are zeroed, so the reset applies to a body that
        // physics moves again.
        for (int i = 0; i < amountOfPins; i++)
        {
            //Sets each pin to enabled.
            pins[i].GetComponent<PinState>().isEnabled = true;

            //If the pins were disabled via physics, they will be enabled again.
            pins[i].GetComponent<Rigidbody>().isKinematic = false;

            //Resets the pins velocity for both linear and angular velocity.
            pins[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
            pins[i].GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

            //Resets the pins rotation.
            pins[i].GetComponent<Transform>().rotation = Quaternion.identity;

            //Resets the pins position to the initial position
            pins[i].GetComponent<Transform>().position = pins[i].GetComponent<PinState>().initialPosition;
        }
    }

    /// <summary>
    /// This disables standing pins so they cannot hit other pins.
    /// </summary>
    public void ResetPins()
    {
        for (int i = 0; i < amountOfPins; i++)
        {
            // If the pins are standing
            if (pins[i].GetComponent<PinState>().isEnabled)
            {
                pins[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
                pins[i].GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                pins[i].GetComponent<Transform>().rotation = Quaternion.identity;
                pins[i].GetComponent<Transform>().position = pins[i].GetComponent<PinState>().initialPosition;
            }
            else
            {
                //Resets the velocity of current pin if it still has a velocity.
                if (!pins[i].GetComponent<Rigidbody>().isKinematic)
                {
                    pins[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
                    pins[i].GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                }

                pins[i].GetComponent<Transform>().rotation = Quaternion.identity;

                // Knocked pins are lifted 10000 units above their spot and made kinematic, so they
                // cannot touch standing pins. Only RestandPins brings them back.
                pins[i].GetComponent<Transform>().position = pins[i].GetComponent<PinState>().initialPosition + new Vector3(0, 10000, 0);
                pins[i].GetComponent<Rigidbody>().isKinematic = true;

                ((InGamePage)FutileMain.instance.currentPage).PinIndicator.DisablePinIdicatorNumber(i);
            }
        }
    }

    #endregion

    #region Scanning Pins

    //Scans the pins to see if they are standing or not. Pins with an x of greater than 358 and less than 2
    //And pins with an z of greater than 358 and less than 2 are standing.If it is not standing, it will be disabled
    //so it is not a factor in the rest of the time of flight.
    public int ScanPins()
    {
        int numberOfPinsAdded = 0;
        int pinCount = 0;

        for (int i = 0; i < amountOfPins; i++)
        {
            // An exception on one pin skips only that pin. The scan continues.
            try
            {
                // Euler angles lie in [0, 360). An angle strictly between 2 and 358 on z or on x
                // means the pin tilts more than 2 degrees. For example, x = 0.5 and z = 359 fails
                // both tests, while z = 90 passes.
                if ((pins[i].GetComponent<Transform>().eulerAngles.z < AngleConstraintsZ.Max &&
                      pins[i].GetComponent<Transform>().eulerAngles.z > AngleConstraintsZ.Min) ||
                     (pins[i].GetComponent<Transform>().eulerAngles.x > AngleConstraintsX.Min &&
                      pins[i].GetComponent<Transform>().eulerAngles.x < AngleConstraintsX.Max))

                {
                    // Only pins still enabled are counted, so a pin knocked on an earlier roll is
                    // not counted again.
                    if (pins[i].GetComponent<PinState>().isEnabled)
                    {
                        pinCount++;
                    }

                    // On the first scan (scanAmount 0) tilted pins are only counted. On the second
                    // they are also disabled.
                    if (scanAmount != 0)
                    {
                        pins[i].GetComponent<PinState>().isEnabled = false;
                        numberOfPinsAdded++;
                    }
                }
            }
            catch
            {
            }
        }

        // scanAmount alternates 0, 1, 0. Calls 1, 3, 5 play the score sound without disabling
        // pins. Calls 2, 4, 6 disable pins without sound.
        scanAmount++;

        if (scanAmount == 1)
        {
            LoadSoundForScore(pinCount);
        }
        else
        {
            scanAmount = 0;
        }

        return pinCount;
    }

    /// <summary>
    /// Practice variant. scanAmount returns to 0 after every call, so each call plays the sound and
    /// no pin is ever disabled.
    /// </summary>
    public int ScanPinsPracticse()
    {
        int numberOfPinsAdded = 0;
        int pinCount = 0;

        for (int i = 0; i < amountOfPins; i++)
        {
            try
            {
                if ((pins[i].GetComponent<Transform>().eulerAngles.z < AngleConstraintsZ.Max &&
                      pins[i].GetComponent<Transform>().eulerAngles.z > AngleConstraintsZ.Min) ||
                     (pins[i].GetComponent<Transform>().eulerAngles.x > AngleConstraintsX.Min &&
                      pins[i].GetComponent<Transform>().eulerAngles.x < AngleConstraintsX.Max))
                {
                    if (pins[i].GetComponent<PinState>().isEnabled)
                    {
                        pinCount++;
                    }

                    if (scanAmount != 0)
                    {
                        pins[i].GetComponent<PinState>().isEnabled = false;
                        numberOfPinsAdded++;
                    }
                }
            }
            catch
            {
            }
        }
 
        scanAmount++;

        if (scanAmount == 1)
        {
            LoadSoundForScore(pinCount);
            scanAmount = 0;
        }

        return pinCount;
    }

    // load the sounds
    private void LoadSoundForScore(int pinCount)
    {
        // 9–10 pins play pin_hit_10, 5–8 play pin_hit_5-7, 2–4 play pin_hit_3, 1 plays pin_hit_1,
        // and 0 plays pin_hit_0.
        if (pinCount > 8)
        {
            FutileMain.instance.Audio.PlaySound("InGame/pin_hit_10");
        }
        else if (pinCount > 4)
        {
            FutileMain.instance.Audio.PlaySound("InGame/pin_hit_5-7");
        }
        else if (pinCount > 1)
        {
            FutileMain.instance.Audio.PlaySound("InGame/pin_hit_3");
        }
        else if (pinCount == 1)
        {
            FutileMain.instance.Audio.PlaySound("InGame/pin_hit_1");
        }
        else
        {
            FutileMain.instance.Audio.PlaySound("InGame/pin_hit_0");
        }
    }

    #endregion

    #region Disabling / Enabling

    //Disables gravity for pins - IE. Game is paused.
    public void Disable()
    {
        for (int i = 0; i < amountOfPins; i++)
        {
            pins[i].GetComponent<Rigidbody>().useGravity = false;
            pins[i].GetComponent<Rigidbody>().detectCollisions = false;
        }

        _isDisabled = true;
    }

    //Reenables pins to move and detect collisions
    public void Reset()
    {
        // Only undoes Disable. If the pins were not disabled first, the call does nothing.
        if (_isDisabled)
        {
            for (int i = 0; i < amountOfPins; i++)
            {
                pins[i].GetComponent<Rigidbody>().useGravity = true;
                pins[i].GetComponent<Rigidbody>().detectCollisions = true;
            }

            _isDisabled = false;
        }
    }

    #endregion

    /// <summary>
    /// Gets a list of standing pins
    /// </summary>
    /// <returns></returns>
    public int[] WhichPinsStanding()
    {
        List<int> standingPins = new List<int>();

        for(int i = 0 ; i < amountOfPins; i++)
        {
            if(pins[i].GetComponent<PinState>().isEnabled)
            {
                // Pin numbers are 1-based in sorted order. If indices 0 and 3 are enabled, the
                // result is {1, 4}. With no enabled pins the array is empty.
                standingPins.Add(i + 1);
            }
        }

        return standingPins.ToArray();
    }

    /// <summary>
    /// Returns an array of the position of each pin.
    /// </summary>
    /// <returns>Pin positions</returns>
    public List<Vector3> PinPositions()
    {
        return EGameObject.GetPositions(pins);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Degrees, used as exclusive bounds in the scans.
    /// </summary>
    private struct AngleConstraintsX
    {
        public const int Min = 2;

        public const int Max = 358;
    }

    private struct AngleConstraintsZ
    {
        public const int Min = 2;

        public const int Max = 358;
    }

    #endregion
}
