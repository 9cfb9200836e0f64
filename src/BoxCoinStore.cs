/*
 * Coin store panel; ButClose plays the "BoxHide" state on its Animator, and CallStart does
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxCoinStore : MonoBehaviour
{
    public void CallStart ()
    {
    }

    public void ButClose ()
    {
        transform.GetComponent<Animator> ().Play ("BoxHide");
    }
}
