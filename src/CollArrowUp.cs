/*
 * Optional arrow pickup that may remove itself at spawn and triggers the arrow move when touched.
 */
using UnityEngine;

public class CollArrowUp : MonoBehaviour {

    int percentShow = 15;

    private void Start()
    {
        if(Modules.levelSelected < 10)
        {
            percentShow = 0;
        }
        // Below level 10 the item is always removed; otherwise it stays only on rolls 0–14, a 15%
        // chance.
        if(Random.Range(0, 100) >= percentShow)
        {
            Destroy(transform.gameObject);
        }
    }


    private void OnTriggerEnter(Collider other)
    {
        Modules.gameManager.ShowEffectArrow(transform.position);
        Destroy(transform.gameObject);
        // The effect and removal happen even while controls are locked; only the move is skipped.
        if (Modules.lockControll)
        {
            return;
        }
        Modules.gameManager.MoveArrowItem();
    }
}
