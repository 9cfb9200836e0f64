/*
 * Empty component whose RequireComponent attribute makes Unity add a Canvas next to it.
 */
using UnityEngine;

[RequireComponent (typeof(Canvas))]
public class CanvasHelper : MonoBehaviour
{
    
}
