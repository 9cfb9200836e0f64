/*
 * Finish trigger that opens the chest, pays Modules.coinFinishBonus, freezes the hero and shows
 * the win box one second later.
 */
using UnityEngine;

public class CollFinal : MonoBehaviour {

    public GameObject myChest;

    private void OnTriggerEnter(Collider other)
    {
        myChest.GetComponent<Animator>().Play("ChestOpen");
        Modules.UpdatePlayerCoin(Modules.coinFinishBonus, true, true);

        /**play audio*/
        Modules.gameManager.PlayAudioWin();

        //stop move control
        if (Modules.inputManager != null)
        {
            // Zeroing Move stops input from pushing the hero after the win.
            Modules.inputManager.Move = Vector2.zero;
        }

        Rigidbody rg = Modules.myHeroNow.GetComponent<Rigidbody>();
        if(rg != null)
        {
            rg.isKinematic = true;
        }
        
        // Only finishing the newest unlocked level raises levelUnlocked by one and saves it;
        // replaying an older level unlocks nothing.
        if (Modules.levelSelected >= Modules.levelUnlocked)
        {
            Modules.gameManager.PlayAudioHighScore();
            Modules.levelUnlocked++;
            Modules.SaveLevel();
        }

        Invoke("ShowBoxGameWin", 1f);

        print("game win");
    }

    void ShowBoxGameWin()
    {
        Modules.gameManager.ShowBoxGameWin();
    }
}
