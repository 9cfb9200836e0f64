using System.Collections.Generic;
using DiasGames.ThirdPersonSystem;
using UnityEngine;

/// <summary>
/// Shared game state and the saves kept in PlayerPrefs.
/// </summary>
public static class Modules
{
    public static GameManager gameManager;

    public static UnityInputManager inputManager;

    public static GameObject myHeroNow;

    public static List<GameObject> listCharacters = new List<GameObject> ();

    public static List<int> listHeroUnlock = new List<int> ();

    public static Collider[] hitColliders = new Collider[0];

    public static int idHeroSelect = 0;

    public static int playerCoin = 0;

    public static int levelUnlocked = 1;

    public static int levelSelected = 1;

    public static int indexScene = 0;

    /**0 revives the hero, 1 pays coins*/
    public static int typeWatchVideo = 0;

    public static int coinFinishBonus = 300;

    public static bool lockControll = false;

    public static bool gameOver = false;

    public static bool showGuide = true;

    /// <summary>
    /// Adds coin, or takes it away when add is false; saves the total when save is true.
    /// </summary>
    public static void UpdatePlayerCoin (int coin, bool save, bool add)
    {
        if (add) {
            playerCoin += coin;
        } else {
            playerCoin -= coin;
        }
        if (save) {
            PlayerPrefs.SetInt ("PlayerCoin", playerCoin);
        }
    }

    public static void SaveCharacter ()
    {
        PlayerPrefs.SetInt ("IdHeroSelect", idHeroSelect);
        PlayerPrefs.SetString ("ListHeroUnlock", string.Join (",", listHeroUnlock));
    }

    public static void SaveLevel ()
    {
        PlayerPrefs.SetInt ("LevelUnlocked", levelUnlocked);
    }

    /// <summary>
    /// Loads every save; the first hero is always owned.
    /// </summary>
    public static void LoadData ()
    {
        playerCoin = PlayerPrefs.GetInt ("PlayerCoin", 0);
        levelUnlocked = PlayerPrefs.GetInt ("LevelUnlocked", 1);
        idHeroSelect = PlayerPrefs.GetInt ("IdHeroSelect", 0);
        listHeroUnlock = new List<int> ();
        foreach (string id in PlayerPrefs.GetString ("ListHeroUnlock", "0").Split (',')) {
            listHeroUnlock.Add (int.Parse (id));
        }
    }

    /// <summary>
    /// On the ground the game-over box shows at once; after a fall through the fail trigger it
    /// waits a second, as the win box does.
    /// </summary>
    public static void SetGameOver (bool onGround)
    {
        gameOver = true;
        lockControll = true;
        if (onGround) {
            gameManager.ShowBoxGameOver ();
        } else {
            gameManager.Invoke ("ShowBoxGameOver", 1f);
        }
    }

    public static void SetCollider (bool enable)
    {
        for (int i = 0; i < hitColliders.Length; i++) {
            hitColliders [i].enabled = enable;
        }
    }
}
