/*
 * Switches the view between this object's camera and a camera tagged as secondary, based on the
 * bowling ball's z position. Awake finds both objects by tag, and Start turns on the secondary
 * camera. Each frame, Update runs the start check and then the end check. The _cameraTransformed
 * flag alternates between the two checks, so each switch happens once per pass of the ball. Any
 * exception, such as from a ball or camera not yet found, triggers a fresh tag lookup.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    //Begin - views of camera
    private GameObject _startCamera;
    //End - views of camera
    
    //Begin Control camera
    bool _cameraTransformed;
    Transform _bowlingBall;
    //End Control camera
    
    void Awake()
    {
        SyncObjects();
    }
    
    //Initalize Positions
    void Start ()
    {
        try
        {
            _cameraTransformed = true;
            _startCamera.GetComponent<Camera>().enabled =true;
            GetComponent<Camera>().enabled = false;
        }
        catch
        {
            // Repeats the same setup after looking the objects up again.
            SyncObjects();				
            _cameraTransformed = true;
            _startCamera.GetComponent<Camera>().enabled =true;
            GetComponent<Camera>().enabled = false;
        }
    }
    
    void Update () 
    {
        CheckIfAtStart();
        CheckIfAtEnd ();
    }
    
    
   
   
    
    //--------------------------------------------------
    //-------------Camera Stuffs--------------------
    //--------------------------------------------------
    void SyncObjects ()
    {
        _startCamera = GameObject.FindGameObjectWithTag(Tags.secondaryCamera);
        GameObject bowlingBall = GameObject.FindGameObjectWithTag (Tags.bowlingBall);
        // If no ball is tagged, this stays null, so the checks throw and look the objects up again
        // each frame until a ball appears.
        _bowlingBall = bowlingBall ? bowlingBall.GetComponent<Transform>() : null;
        
    }
    
    void CheckIfAtStart()
    {
        try
        {
            // For example, a ball at z -40 with the flag set switches to the secondary camera, and
            // clearing the flag stops this from repeating.
            if (_bowlingBall.position.z > -50f && _cameraTransformed)
            {				
                GetComponent<Camera>().enabled = false;
                _startCamera.GetComponent<Camera>().enabled =true;
                _cameraTransformed = false;				
            }
        }
        catch
        { 
            SyncObjects();
        }
    }
    
    
    void CheckIfAtEnd()
    {
        try
        {
            // Fires only after the start switch has cleared the flag, once the ball reaches z -570
            // or lower.
            if (_bowlingBall.position.z <= -570f && !_cameraTransformed)
            {
                GetComponent<Camera>().enabled = true;
                _startCamera.GetComponent<Camera>().enabled = false;
                FutileMain.instance.SetPageVisible (false);
                _cameraTransformed = true;
            }
        } 
        catch
        {
            SyncObjects();
        }
    }

}
