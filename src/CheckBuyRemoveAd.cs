/*
 * Hides its object once the "RemoveAd" preference is nonzero, checking every frame.
 */
using UnityEngine;

public class CheckBuyRemoveAd : MonoBehaviour
{
    void Update ()
    {
        if (PlayerPrefs.GetInt ("RemoveAd", 0) != 0) {
            gameObject.SetActive (false);
        }
    }
}
