using ActionBowling;
using UnityEngine;

/// <summary>
/// Per-pin state that PinManager reads and writes. isEnabled means the pin still counts as
/// standing.
/// </summary>
public class PinState : MonoBehaviour
{
    #region Properties

    [HideInInspector]
    public Vector3 initialPosition;

    [HideInInspector]
    public Vector3 velocity;

    [HideInInspector]
    public Vector3 angularVelocity;

    [HideInInspector]
    public bool isEnabled;

    #endregion

    #region Methods

    // Checks to see if the pin has been hit by the bowling ball.
    // If it has, it will make sure that the pin bent.
    private void OnCollisionEnter(Collision collision)
    {
        // Only contact with the ball boosts motion. Pin-on-pin hits are left alone. Vertical
        // velocity is scaled by 3–4 and spin by 2–10, so a y speed of 1.5 becomes between 4.5 and
        // 6.
        if (collision.collider.CompareTag(Tags.bowlingBall))
        {
            // This bends the pin - increases the y velocity by a random amount
            this.GetComponent<Collider>().GetComponent<Rigidbody>().velocity = new Vector3(
                this.GetComponent<Collider>().GetComponent<Rigidbody>().velocity.x,
                this.GetComponent<Collider>().GetComponent<Rigidbody>().velocity.y * Random.Range(3f, 4f),
                this.GetComponent<Collider>().GetComponent<Rigidbody>().velocity.z);

            // This spins the pin - increases the angular velocity by a random amount
            this.GetComponent<Collider>().GetComponent<Rigidbody>().angularVelocity =
                this.GetComponent<Collider>().GetComponent<Rigidbody>().angularVelocity * Random.Range(2f, 10f);
        }
    }

    //Sets velocity to zero and sets the pin to kinematic - (Not affected by objects colliding with it).
    //This is used to pause the physics.
    private void OnPauseGame()
    {
        try
        {
            // The saved velocities are read back only by OnResumeGame. Both methods are private,
            // so they are reached only by a Unity message sent with these names.
            velocity = gameObject.GetComponent<Rigidbody>().velocity;
            angularVelocity = gameObject.GetComponent<Rigidbody>().angularVelocity;
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
        }
        catch
        {
        }
    }


    /// <summary>
    /// Unpauses the game and will give the pin the original velocity, because the pins will always have an initial velocity of 0
    /// it will restore the pins back to it its original velocity before the game was paused.
    /// </summary>
    private void OnResumeGame()
    {
        //Unpauses the physics and will give the pin the original velocity, because the pins will always have an initial velocity of 0
        //it will restore the pins back to it its original velocity before the game was paused.
        try
        {
            // Kinematic is cleared before velocities are restored, so the values land on a body
            // that physics moves. Resuming without a prior pause restores the last saved values,
            // or zero if nothing was saved.
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
            gameObject.GetComponent<Rigidbody>().velocity = velocity;
            gameObject.GetComponent<Rigidbody>().angularVelocity = angularVelocity;
        }
        catch
        {
        }
    }

    #endregion
}
