/*
 * Public method that deactivates its own GameObject when called.
 */
using UnityEngine;

public class DisableMe : MonoBehaviour
{
    public void DisableAuto ()
    {
        gameObject.SetActive (false);
    }
}
