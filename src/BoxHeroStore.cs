/*
 * Builds the hero selection panel from Modules.listCharacters, shows a preview model of the picked
 * hero, and lets the player either select an owned hero or buy a locked one. CallStart uses the
 * first child of listHeros as a template button for each character, and each button reports clicks
 * back to UpdateSelected through ButtonHero. UpdateSelected records the pick and sets
 * typeButtonCost, which ButBuy reads to decide whether a press selects or buys. Both paths write
 * Modules.idHeroSelect and persist it with Modules.SaveCharacter.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxHeroStore : MonoBehaviour
{
    public GameObject listHeros;

    public GameObject containShow;

    public GameObject buttonCost;

    public Color borderNormal;

    public Color borderSelected;

    GameObject modelShowing;

    /// <summary>
    /// 0 = the shown hero is already selected, 1 = owned but not selected, 2 = locked and priced.
    /// UpdateSelected sets it and ButBuy consumes it.
    /// </summary>
    int typeButtonCost = 0;

    int idSelectNow;

    /// <summary>
    /// The shown hero's price, copied in UpdateSelected so ButBuy can compare it with
    /// Modules.playerCoin.
    /// </summary>
    int costSelectNow = 0;

    public void CallStart ()
    {
        //delete first
        for (int i = 1; i < listHeros.transform.childCount; i++) {
            Destroy (listHeros.transform.GetChild (i).gameObject);
        }

        for (int i = 0; i < Modules.listCharacters.Count; i++) {
            int idHero = Modules.listCharacters [i].GetComponent<Characters> ().id;
            // The first character reuses the template itself. Later ones are clones parented under
            // listHeros, so the button order follows listCharacters.
            GameObject buttonChar = listHeros.transform.GetChild (0).gameObject;
            if (i > 0) {
                buttonChar = Instantiate (listHeros.transform.GetChild (0).gameObject, listHeros.transform);
            }

            buttonChar.GetComponent<ButtonHero> ().idHero = idHero;
            // The button sends its id back to this panel, and ButHeroClick delivers it to
            // UpdateSelected.
            buttonChar.GetComponent<ButtonHero> ().objSend = transform.gameObject;

            buttonChar.transform.GetChild (0).GetComponent<Image> ().sprite = Modules.listCharacters [i].GetComponent<Characters> ().icon;
        }

        UpdateBorderSelect ();
        UpdateSelected (Modules.idHeroSelect);
    }

    /// <summary>
    /// Child 1 of the button whose idHero equals Modules.idHeroSelect gets borderSelected; every
    /// other button gets borderNormal.
    /// </summary>
    public void UpdateBorderSelect ()
    {
        for (int i = 0; i < listHeros.transform.childCount; i++) {
            ButtonHero buttonHero = listHeros.transform.GetChild (i).GetComponent<ButtonHero> ();
            if (buttonHero.idHero == Modules.idHeroSelect) {
                buttonHero.transform.GetChild (1).GetComponent<Image> ().color = borderSelected;
            } else {
                buttonHero.transform.GetChild (1).GetComponent<Image> ().color = borderNormal;
            }
        }
    }

    public void UpdateSelected (int idSelected)
    {
        idSelectNow = idSelected;
        // The previous preview is removed before a new one is spawned, so previews don't pile up
        // under containShow.
        if (modelShowing != null) {
            Destroy (modelShowing);
        }

        for (int i = 0; i < Modules.listCharacters.Count; i++) {
            if (Modules.listCharacters [i].GetComponent<Characters> ().id == idSelectNow) {
                costSelectNow = Modules.listCharacters [i].GetComponent<Characters> ().cost;
                modelShowing = Instantiate (Modules.listCharacters [i].GetComponent<Characters> ().model, containShow.transform);
                // Button child 0 holds a text label and child 1 holds the price; afterwards
                // exactly one of them is active. If no character matches the id, only idSelectNow
                // changes and the old preview is removed.
                if (idSelectNow == Modules.idHeroSelect) {
                    typeButtonCost = 0;
                    buttonCost.transform.GetChild (0).gameObject.SetActive (true);
                    buttonCost.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "选择";
                    buttonCost.transform.GetChild (1).gameObject.SetActive (false);
                } else {
                    if (Modules.listHeroUnlock.Contains (idSelectNow)) {
                        typeButtonCost = 1;
                        buttonCost.transform.GetChild (0).gameObject.SetActive (true);
                        buttonCost.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "解锁";
                        buttonCost.transform.GetChild (1).gameObject.SetActive (false);
                    } else {
                        typeButtonCost = 2;
                        buttonCost.transform.GetChild (1).gameObject.SetActive (true);
                        buttonCost.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = Modules.listCharacters [i].GetComponent<Characters> ().cost.ToString ();
                        buttonCost.transform.GetChild (0).gameObject.SetActive (false);
                    }
                }
                break;
            }
        }
    }

    public void ButClose ()
    {
        transform.GetComponent<Animator> ().Play ("BoxHide");
    }

    public void ButBuy ()
    {
        // State 1 selects an owned hero with no coin change. State 0, the current hero, does
        // nothing.
        if (typeButtonCost == 1) { 
            typeButtonCost = 0;
            buttonCost.transform.GetChild (0).gameObject.SetActive (true);
            buttonCost.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "选择";
            buttonCost.transform.GetChild (1).gameObject.SetActive (false);
            Modules.idHeroSelect = idSelectNow;
            Modules.SaveCharacter ();
            UpdateBorderSelect ();
        } else if (typeButtonCost == 2) {
            // When coins are short, only a long Android toast appears; nothing is spent or
            // unlocked.
            if (Modules.playerCoin < costSelectNow) {
                AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
                AndroidJavaClass Toast = new AndroidJavaClass ("android.widget.Toast");
                currentActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
                    Toast.CallStatic<AndroidJavaObject> ("makeText", currentActivity, "金币不足", Toast.GetStatic<int> ("LENGTH_LONG")).Call ("show");
                }));
            } else {
                // The price goes to Modules.UpdatePlayerCoin and the hero is recorded as unlocked.
                // It is then selected the same way as in state 1, and the unlock sound and
                // particles play.
                Modules.UpdatePlayerCoin (costSelectNow, true, false);
                // SaveCharacter below saves the selection and the unlocked heroes.
                Modules.listHeroUnlock.Add (idSelectNow);
                typeButtonCost = 0;
                buttonCost.transform.GetChild (0).gameObject.SetActive (true);
                buttonCost.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "选择";
                buttonCost.transform.GetChild (1).gameObject.SetActive (false);
                Modules.idHeroSelect = idSelectNow;
                Modules.SaveCharacter ();
                UpdateBorderSelect ();
                Modules.gameManager.PlayAudioUnlock ();
                Modules.gameManager.PlayUnlockParticle ();
            }
        }
    }
}
