/*
 * Keeps this object at the offset from target it had in Awake, reapplying it every physics step.
 */
using UnityEngine;

public class RelativePosition : MonoBehaviour {

	public Transform target;

	private Vector3 offset = Vector3.zero;

	void Awake(){
		offset = transform.position - target.position;
	}

	void FixedUpdate () {
		transform.position = target.position + offset;
	}
}
