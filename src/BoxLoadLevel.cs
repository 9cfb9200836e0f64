/*
 * Exposes the myProcess Image of a loading panel; it has no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxLoadLevel : MonoBehaviour
{
    public Image myProcess;
}
