/*
 * Roof collider that ends the climb. On first contact it locks control, steers the hero toward
 * myChest, and starts the camera, audio and text changes for clearing the level.
 */
using UnityEngine;

public class CollRoof : MonoBehaviour {

    public GameObject myChest;
    private void OnCollisionEnter(Collision collision)
    {
        // lockControll also acts as a guard, so repeat contacts while locked do nothing.
        if (Modules.lockControll)
        {
            return;
        }
        Modules.lockControll = true;
        if (Modules.inputManager != null)
        {
            int flagX = -1;
            int flagZ = -1;

            if (myChest.transform.position.x - Modules.myHeroNow.transform.position.x > 0)
            {
                flagX = 1;
            }
            if (myChest.transform.position.z - Modules.myHeroNow.transform.position.z > 0)
            {
                flagZ = 1;
            }
            

            float distanceX = Mathf.Abs(myChest.transform.position.x - Modules.myHeroNow.transform.position.x);
            float distanceZ = Mathf.Abs(myChest.transform.position.z - Modules.myHeroNow.transform.position.z);

            // The larger axis gets magnitude 1 and the other gets a ratio. A chest 4 ahead in x
            // and 2 behind in z gives (1, -0.5); when z is larger, the roles swap.
            Vector2 moveDis = new Vector2(flagX, (distanceZ / distanceX) * flagZ);
            
            float MAX = distanceX;

            if(distanceZ > MAX)
            {
                MAX = distanceZ;

                moveDis = new Vector2((distanceX / distanceZ) * flagX, flagZ);
            }

            Modules.inputManager.Move = moveDis;
            
        }

        MoreMountains.NiceVibrations.MMVibrationManager.Haptic(MoreMountains.NiceVibrations.HapticTypes.Failure, false);

        Modules.gameManager.containCamera.GetComponent<Animator>().Play("ContainCameraToHigh", 0, 0f);
        Modules.gameManager.ActiveAudioRoof(true);

        Modules.gameManager.SetShowHideLevelText(false);
        Modules.gameManager.PlayAudioClearLevel();
        Modules.gameManager.PlayAudioFirstStep();
    }
}
