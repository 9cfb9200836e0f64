/*
 * Calls Modules.SetGameOver(true) when a Character-layer object collides with this ground.
 */
using UnityEngine;

public class CollGround : MonoBehaviour {

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.layer != LayerMask.NameToLayer("Character"))
        {
            return;
        }
        Modules.SetGameOver(true);
    }
}
