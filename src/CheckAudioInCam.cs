/*
 * Plays myAudio only while myRenderer is visible and gameplay is running. The sound stops when it
 * goes off-screen, when the game is over, or when controls are locked.
 */
using UnityEngine;

public class CheckAudioInCam : MonoBehaviour
{
    public AudioSource myAudio;

    public Renderer myRenderer;

    void Update ()
    {
        if (myAudio == null) {
            return;
        }

        if (Modules.gameOver || Modules.lockControll) {
            if (myAudio.isPlaying) {
                myAudio.Stop ();
            }
            return;
        }

        if (myRenderer.isVisible) {
            if (!myAudio.isPlaying) {
                myAudio.Play ();
            }
        } else {
            if (myAudio.isPlaying) {
                myAudio.Stop ();
            }
        }
    }
}
