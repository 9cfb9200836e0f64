/*
 * Per-hero data read by the store (id, price, icon, preview model), plus two private sound methods
 * that forward to Modules.gameManager.
 */
using UnityEngine;

public class Characters : MonoBehaviour
{
    public int id;

    public int cost = 1000;

    public Sprite icon;

    public GameObject model;

    void PlayAudioJump ()
    {
        Modules.gameManager.PlayAudioJump ();
    }

    void PlayAudioClimb ()
    {
        Modules.gameManager.PlayAudioClimb ();
    }
}
