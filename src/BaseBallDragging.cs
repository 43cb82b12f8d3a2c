/*
 * Lets the player drag the bowling ball with one finger before it is launched. The first floor
 * contact arms grabbing, and a touch that sphere-casts onto the ball starts a grab. Later touch
 * moves raycast onto the floor to set a target, and Update eases the ball toward it. Once forces
 * are applied, the target is zeroed and grabbing is disarmed. The pause and resume handlers save
 * and restore the rigidbody's velocities.
 */
using UnityEngine;
using AlleyCat;

public class BaseBallDragging : MonoBehaviour
{
		private BaseBowlingBallController _baseBowlingBallController;
		public GameObject _startCamera;

		protected Vector3 _screenPoint;

		private bool _disableDrag;

		public bool DisableDrag
		{
			set{ _disableDrag = value; }
		}

		public bool _xOnlyDrag;
		private Vector3 _movePosition;
		private int _dragClampX;
		private float _dragClampZMin;

		private bool _canMove;

		public bool CanMove
		{
			get {return _canMove;}
		}

		RaycastHit[] _raycastHits;
		RaycastHit _raycastHit;
		Ray _ray;

		private bool _canGrabBowlingBall;
		private float _moveSpeed;

		public bool _lockYWhenAboveBall;

		private BallProperties _pausedProperties;

		void Start ()
		{
			_dragClampX = 19;
			_dragClampZMin = 9.7f;

			_baseBowlingBallController = GetComponent<BaseBowlingBallController> ();
			_moveSpeed = 20.0f;
		}

		void Update ()
		{
			if (GameState.instance.IsPaused) {
					return;
			}

			// Before launch, the ball follows the target with rotation frozen. After launch,
			// grabbing stays off, because OnCollisionEnter refuses to re-arm it while forces are
			// applied.
			if (!_baseBowlingBallController.ForcesApplied) {
					UpdateBowlingBallPosition ();
					GetComponent<Rigidbody> ().freezeRotation = true;
			} else {
					_movePosition = new Vector3 (0, 0, 0);
					_canGrabBowlingBall = false;
			}

			if (!GameState.instance.ControlsEnabled) {
					return;
			}

			// Only the first touch is read. Began needs grabbing armed, Moved needs a successful
			// grab, and Ended always drops the grab. Exceptions from the handlers are swallowed,
			// so a failure skips just that event.
			if (Input.touchCount > 0) {
					Touch touch = Input.touches [0];
					switch (touch.phase) {
					case TouchPhase.Began:
							if (_canGrabBowlingBall) {
									try {
											TouchDown (touch.position);
									} catch {
									}
							}
							break;
					case TouchPhase.Moved:
							if (_canMove) {
									try {
											TouchMoved (touch.position);
									} catch {
									}
							}
							break;
					case TouchPhase.Ended:
							TouchRelease ();
							break;
					}
			}
	}

		private void UpdateBowlingBallPosition ()
		{
				// The lerp factor is deltaTime times 20, about 0.33 at 60 fps. Moving from x 0
				// toward the clamp of 19, the ball reaches about 6.3 after one frame.
				_movePosition.x = Mathf.Clamp (_movePosition.x, -_dragClampX, _dragClampX);

				if (!_disableDrag) {
						if (_xOnlyDrag) {
								transform.position = Vector3.Lerp (transform.position, new Vector3 (_movePosition.x, transform.position.y, transform.position.z), Time.deltaTime * _moveSpeed);
						} else {
								transform.position = Vector3.Lerp (transform.position, new Vector3 (_movePosition.x, transform.position.y, _movePosition.z), Time.deltaTime * _moveSpeed);
						}
				}
		}

		private void TouchDown (Vector2 touchPosition)
		{
			_ray = _startCamera.GetComponent<Camera> ().ScreenPointToRay (touchPosition);
			// The ray is raised by half the collider's height, and the 4.2 radius widens the hit
			// area around it.
			_ray.origin = new Vector3(_ray.origin.x, _ray.origin.y + GetComponent<Collider>().bounds.size.y * 0.5f, _ray.origin.z);

			if (Physics.SphereCast (_ray, 4.2f, out _raycastHit)) {
					if (_raycastHit.collider.gameObject.CompareTag (Tags.bowlingBall)) {
						_canMove = true;
						GetComponent<Rigidbody>().isKinematic = true;
						if(GameObject.FindGameObjectWithTag(Tags.scoreBoardHandler)){GameObject.FindGameObjectWithTag(Tags.scoreBoardHandler).GetComponent<ScoreBoardSwipeHandler>().SetScreen();}
						
					}
			}
	}

		private void TouchRelease ()
		{
				_canMove = false;
		}

		private void TouchMoved (Vector2 touchPosition)
		{
				_ray = _startCamera.GetComponent<Camera> ().ScreenPointToRay (touchPosition);
				// When several floor hits exist, the last one in the array wins, and RaycastAll
				// does not order its results.
				_raycastHits = Physics.RaycastAll (_ray);

				for (int i = 0; i < _raycastHits.Length; i++) {
						if (_raycastHits [i].collider.gameObject.CompareTag (Tags.alleyFloor)) {
								_movePosition = _raycastHits [i].point;
								_movePosition = AdjustYPosition (_movePosition);
						}
				}
				if (_lockYWhenAboveBall) {
						// Takes the point at distance localPosition.z along the ray. If it lies
						// above y 8 the ball stops following, and otherwise dragging resumes.
						if ((_ray.origin + _ray.direction * transform.localPosition.z).y > 8.0f) {
								GetComponent<BaseBallDragging> ().DisableDrag = true;
						} else {
								GetComponent<BaseBallDragging> ().DisableDrag = false;
						}
				}
		}

		/// <summary>
		/// Avoiding Raycast because of lag -- using the collision instead.
		/// </summary>
		/// <param name="collision">Collision.</param>
		void OnCollisionEnter (Collision collision)
		{
				// Assigning constraints clears earlier flags first, leaving y position and all
				// rotations frozen.
				if (collision.collider.CompareTag (Tags.alleyFloor) && !_canGrabBowlingBall && !_baseBowlingBallController.ForcesApplied) {
						_canGrabBowlingBall = true;
						GetComponent<Rigidbody>().isKinematic = true;
						GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;					
						GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezeRotationX 
								| RigidbodyConstraints.FreezeRotationY 
								| RigidbodyConstraints.FreezeRotationZ;	
				}
		}

		private Vector3 AdjustYPosition (Vector3 movePosition)
		{
				// Scales target z by ball height: between -35 and -45 it is kept, between -45 and
				// -80 it is halved, and anything else above -80 is quartered. For example, at y
				// -60 a z of 20 becomes 10, and at y -20 it becomes 5. At exactly -45 the quarter
				// branch applies, and at -80 or below z is unchanged.
				if (transform.position.y < -35f && transform.position.y > -45.0f) {
				} else if (transform.position.y < -45.0f && transform.position.y > -80f) {
						movePosition = new Vector3 (movePosition.x, movePosition.y, movePosition.z * 0.5f);
				} else if (transform.position.y > -80f) {
						movePosition = new Vector3 (movePosition.x, movePosition.y, movePosition.z * 0.25f);
				}
				return movePosition;
		}
	
		private void OnPauseGame ()
		{
			try {
				// Velocities are saved before the body turns kinematic, so OnResumeGame can
				// restore them. Errors are swallowed.
				_pausedProperties.velocity = gameObject.GetComponent<Rigidbody> ().velocity;
				_pausedProperties.angularVelocity = gameObject.GetComponent<Rigidbody> ().angularVelocity;
				gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			} catch {	
			}
		}

		private void OnResumeGame ()
		{
			try {
				gameObject.GetComponent<Rigidbody> ().isKinematic = false;
				gameObject.GetComponent<Rigidbody> ().velocity = _pausedProperties.velocity;
				gameObject.GetComponent<Rigidbody> ().angularVelocity = _pausedProperties.angularVelocity;
			} catch {	
			}
		}

		struct BallProperties
		{
				public Vector3 velocity;
				public Vector3 angularVelocity;
		}
}
