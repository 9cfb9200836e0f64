/*
 * Fail zone that keeps its parent at most distance below the hero and ends the game when a
 * Character-layer collider enters it.
 */
using UnityEngine;

public class CheckFail : MonoBehaviour {

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != LayerMask.NameToLayer("Character"))
        {
            return;
        }
        Modules.SetGameOver(false);
        Modules.gameManager.containCamera.GetComponent<CameraFollower>().LockFollower();

    }

    public float distance = 10;

    public GameObject myParent;

    public void ResetPoint()
    {
        myParent.transform.position = Vector3.zero;
    }

    public void Update()
    {
        if (Modules.myHeroNow == null)
        {
            return;
        }
        // With the hero at y 30, distance 10 and the parent at y 5, the gap of 25 moves the parent
        // up to y 20; this code never moves it down.
        if (Modules.myHeroNow.transform.position.y - myParent.transform.position.y > distance)
        {
            myParent.transform.position = new Vector3(myParent.transform.position.x, Modules.myHeroNow.transform.position.y - distance, myParent.transform.position.z);
        }
    }
}
