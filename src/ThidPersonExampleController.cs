/*
 * Moves a CharacterController from CnControls axes relative to the main camera, adding gravity
 * every frame.
 */
using CnControls;
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class ThidPersonExampleController : MonoBehaviour
{
	public float MovementSpeed = 10.0f;
	
	Transform _mainCameraTransform;
	Transform _transform;
	CharacterController _characterController;
	
	void OnEnable()
	{
		// Camera.main is read only on enable, so a later change of main camera is picked up only
		// after re-enabling.
		_mainCameraTransform = Camera.main.GetComponent<Transform>();
		_characterController = GetComponent<CharacterController>();
		_transform = GetComponent<Transform>();
	}

	// Update is called once per frame
	public void Update () 
	{
		Vector3 moveVector = new Vector3(CnInputManager.GetAxis("Horizontal"),CnInputManager.GetAxis("Vertical"));
		Vector3 desireMove = Vector3.zero;
		// Input below the threshold leaves only gravity. Otherwise the vertical axis follows the
		// camera's up vector, y is dropped and the result is normalized, so camera tilt doesn't
		// reduce speed; the character then faces that way.
		if(moveVector.sqrMagnitude > 0.001f )
		{
			desireMove = _mainCameraTransform.TransformDirection(moveVector);
			desireMove.y = 0;
			desireMove.Normalize();
			_transform.forward = desireMove;
			desireMove *= MovementSpeed;
		}

		// Gravity is added fresh each frame rather than accumulated, so the fall speed stays at
		// gravity's magnitude.
		desireMove += Physics.gravity;
		_characterController.Move(desireMove *Time.deltaTime);
	}
}
