/*
 * Data for one floor piece: its id, ledge container, building and glass renderers, and its height,
 * 8 by default.
 */
using System.Collections.Generic;
using UnityEngine;

public class Floors : MonoBehaviour
{

    public int id;

    public GameObject containLedge;

    public List<Renderer> matBuilding;

    public List<Renderer> matGlass;

    public float height = 8;
}
