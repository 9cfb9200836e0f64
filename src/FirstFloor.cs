/*
 * Holds the list of building renderers for the first floor; it has no logic.
 */
using System.Collections.Generic;
using UnityEngine;

public class FirstFloor : MonoBehaviour
{
    public List<Renderer> matBuilding;
}
