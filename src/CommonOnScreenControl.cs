/*
 * Empty MonoBehaviour; it defines no fields or methods.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CommonOnScreenControl : MonoBehaviour {
	
	
}
