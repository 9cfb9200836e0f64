/*
 * Scene hub that the other scripts reach through Modules.gameManager, which Awake sets along with
 * the hero prefabs before loading the saves. ButResetClick replaces the current hero with a fresh
 * copy of the selected prefab at pointStart and resets the level's boxes, text, roof sound and
 * camera; RebornHero instead rewinds a falling hero to where his MoveDown began. The remaining
 * methods show boxes and effects or play sounds, and expect their objects and AudioSources to be
 * assigned.
 */
using System.Collections.Generic;
using DiasGames.ThirdPersonSystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene hub: starts and resets a level, revives the hero, and holds the boxes, effects and sounds
/// that the other scripts call.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Prefabs kept outside the scene, picked by their Characters.id.
    /// </summary>
    public List<GameObject> listCharacters;

    public GameObject containCamera;

    public GameObject guideFirstTime;

    public GameObject menu;

    public GameObject boxGameOver;

    public GameObject boxGameWin;

    public CheckFail checkFail;

    public Transform pointStart;

    public Text textLevel;

    public GameObject effectArrow;

    public GameObject effectObstacle;

    public GameObject particleUnlock;

    /**height the arrow item lifts the hero*/
    public float heightArrow = 8;

    public AudioSource audioBreakObstacle, audioWin, audioHighScore, audioClearLevel, audioFirstStep,
        audioPlay, audioUnlock, audioJump, audioClimb, audioRoof;

    void Awake ()
    {
        // Set first so any script woken after this one can call back through Modules.
        Modules.gameManager = this;
        Modules.listCharacters = listCharacters;
        Modules.LoadData ();
    }

    void Start ()
    {
        containCamera.GetComponent<CameraFollower> ().SetMenuCam ();
    }

    public void SetPlayScene ()
    {
        menu.SetActive (false);
        containCamera.GetComponent<CameraFollower> ().SetPointLoad ();
    }

    /// <summary>
    /// Starts the selected level anew with the selected hero.
    /// </summary>
    public void ButResetClick ()
    {
        if (Modules.myHeroNow != null) {
            // Destroy takes effect at the end of the frame, so the old hero still exists while the
            // new one is made.
            Destroy (Modules.myHeroNow);
        }
        for (int i = 0; i < Modules.listCharacters.Count; i++) {
            if (Modules.listCharacters [i].GetComponent<Characters> ().id == Modules.idHeroSelect) {
                // Instantiate copies the prefab into the scene; with the example heroes,
                // idHeroSelect 1 picks Hero1, and the loop keeps going past a match.
                Modules.myHeroNow = Instantiate (Modules.listCharacters [i]);
                Modules.myHeroNow.transform.position = pointStart.position;
            }
        }
        // Taken from the new copy so input goes to the hero in play, not to the prefab.
        Modules.inputManager = Modules.myHeroNow.GetComponent<UnityInputManager> ();
        Modules.gameOver = false;
        boxGameOver.SetActive (false);
        boxGameWin.SetActive (false);
        checkFail.ResetPoint ();
        textLevel.text = "LEVEL " + Modules.levelSelected;
        SetShowHideLevelText (true);
        ActiveAudioRoof (false);
        containCamera.GetComponent<CameraFollower> ().SetEffectStartLevel ();
    }

    /// <summary>
    /// After a rewarded video: the hero goes back to where his fall began and plays on.
    /// </summary>
    public void RebornHero ()
    {
        // Needs a MoveDown on the hero; its pointStart holds the hero's position from when that
        // component was added.
        MoveDown moveDown = Modules.myHeroNow.GetComponent<MoveDown> ();
        Modules.myHeroNow.transform.position = moveDown.pointStart;
        Destroy (moveDown);
        // Physics and the colliders listed in Modules.hitColliders come back on before control
        // unlocks.
        Modules.myHeroNow.GetComponent<Rigidbody> ().isKinematic = false;
        Modules.SetCollider (true);
        Modules.gameOver = false;
        Modules.lockControll = false;
        checkFail.ResetPoint ();
        containCamera.GetComponent<CameraFollower> ().UnlockFollower ();
        boxGameOver.SetActive (false);
    }

    public void ShowBoxGameWin ()
    {
        boxGameWin.SetActive (true);
    }

    public void ShowBoxGameOver ()
    {
        boxGameOver.SetActive (true);
    }

    public void ShowEffectArrow (Vector3 point)
    {
        ShowEffect (effectArrow, point);
    }

    public void ShowEffectObstacle (Vector3 point)
    {
        ShowEffect (effectObstacle, point);
    }

    /**effects turn themselves off with DisableMe*/
    void ShowEffect (GameObject effect, Vector3 point)
    {
        effect.transform.position = point;
        effect.SetActive (true);
    }

    public void PlayUnlockParticle ()
    {
        particleUnlock.SetActive (true);
    }

    public void MoveArrowItem ()
    {
        // Adds heightArrow to y: at the default 8, a hero at y 20 goes to 28.
        Modules.myHeroNow.transform.position = Modules.myHeroNow.transform.position + Vector3.up * heightArrow;
    }

    public void SetShowHideLevelText (bool show)
    {
        textLevel.gameObject.SetActive (show);
    }

    public void ActiveAudioRoof (bool active)
    {
        if (active) {
            audioRoof.Play ();
        } else {
            audioRoof.Stop ();
        }
    }

    public void PlayAudioBreakObstacle ()
    {
        audioBreakObstacle.Play ();
    }

    public void PlayAudioWin ()
    {
        audioWin.Play ();
    }

    public void PlayAudioHighScore ()
    {
        audioHighScore.Play ();
    }

    public void PlayAudioClearLevel ()
    {
        audioClearLevel.Play ();
    }

    public void PlayAudioFirstStep ()
    {
        audioFirstStep.Play ();
    }

    public void PlayAudioPlay ()
    {
        audioPlay.Play ();
    }

    public void PlayAudioUnlock ()
    {
        audioUnlock.Play ();
    }

    public void PlayAudioJump ()
    {
        audioJump.Play ();
    }

    public void PlayAudioClimb ()
    {
        audioClimb.Play ();
    }
}
