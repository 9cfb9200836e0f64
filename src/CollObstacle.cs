/*
 * Obstacle that breaks on contact and, unless controls are already locked, sends the hero falling.
 */
using DiasGames.ThirdPersonSystem;
using UnityEngine;

public class CollObstacle : MonoBehaviour {

    public float rangeCheck = 10f;

    private void OnTriggerEnter(Collider other)
    {
        Modules.gameManager.PlayAudioBreakObstacle();
        Modules.gameManager.ShowEffectObstacle(transform.position);
        Destroy(transform.gameObject);
        // The sound, effect and removal happen first; when control is already locked, nothing else
        // runs.
        if (Modules.lockControll)
        {
            return;
        }
        // Nearby colliders are stored before Modules.SetCollider(false). The hero then turns
        // kinematic, gets a MoveDown component, and control stays locked.
        Modules.hitColliders = Physics.OverlapSphere(transform.position, rangeCheck);
        Modules.SetCollider(false);
        Modules.myHeroNow.GetComponent<AnimatorManager>().SetAnimatorState("Air.Falling");
        Modules.myHeroNow.GetComponent<Rigidbody>().isKinematic = true;
        Modules.myHeroNow.AddComponent<MoveDown>();
        Modules.lockControll = true;
        MoreMountains.NiceVibrations.MMVibrationManager.Haptic(MoreMountains.NiceVibrations.HapticTypes.Failure, false);
        print("coll obstacle");


    }
}
