/*
 * Drives one scripted round on the host: builds the scene, advances fixed 0.02-second frames, and
 * stands in for the engine and the ad network by calling button handlers, sending contact and
 * animation messages and delivering reward answers itself. Each step builds on the state the one
 * before left: step 3 takes the hero from Modules.myHeroNow and the second purchase follows a coin
 * reward. Report prints the shared Modules state after each step.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for one round: loads the scene, runs frames, reports the contacts,
/// animation ends and Java answers, and prints what the game did.
/// </summary>
public static class Program
{
    /// <summary>
    /// 50 frames per second; RunFor(1) steps about 50 frames.
    /// </summary>
    const float Frame = 0.02f;

    static GameScene scene;

    public static void Main ()
    {
        scene = GameScene.Build ();
        // The first frame runs Start on every live component.
        Host.Frame (Frame);
        Report ("scene loaded");

        Console.WriteLine ("\n1. The level list opens and level 1 is clicked");
        scene.levelList.gameObject.SetActive (true);
        Console.WriteLine ("page " + scene.levelList.textPage.text + ", buttons " + scene.levelList.listLevel.transform.childCount);
        scene.levelList.listLevel.transform.GetChild (0).GetComponent<ButtonLevel> ().ButLevelClick ();
        // SendMessage reaches every component of the box that has a DisableAuto method, as the
        // animation's event would.
        scene.levelList.gameObject.SendMessage ("DisableAuto"); // the end of the BoxHide animation
        Report ("level " + Modules.levelSelected + " started, " + scene.game.textLevel.text);

        Console.WriteLine ("\n2. The camera's intro ends");
        scene.cameraFollower.GetComponent<Animator> ().Play ("ContainCameraIdle");
        int frames = RunWhile (() => Modules.lockControll);
        Report ("camera caught up after " + frames + " frames at " + scene.cameraFollower.transform.position
            + ", play sound " + scene.game.audioPlay.isPlaying + ", guide " + scene.game.guideFirstTime.activeSelf);

        Console.WriteLine ("\n3. The hero climbs to the obstacle and falls");
        GameObject hero = Modules.myHeroNow;
        // Rises one unit a frame until level with the obstacle at y 30; from y 0 that takes 30
        // frames.
        while (hero.transform.position.y < scene.obstacle.transform.position.y) {
            hero.transform.position = hero.transform.position + Vector3.up;
            Host.Frame (Frame);
        }
        Console.WriteLine ("hero at " + hero.transform.position + ", fail trigger at " + scene.checkFail.myParent.transform.position);
        // The obstacle's components receive the hero's Collider as their OnTriggerEnter argument.
        scene.obstacle.SendMessage ("OnTriggerEnter", hero.GetComponent<Collider> ());
        Report ("obstacle hit, hero collider on " + hero.GetComponent<Collider> ().enabled + ", falling " + (hero.GetComponent<MoveDown> () != null));
        // If the fall comes from MoveDown at its default speed, each 0.02 s frame drops the hero
        // 0.2 units, so a 10-unit drop takes 50 frames.
        RunWhile (() => hero.transform.position.y > scene.checkFail.myParent.transform.position.y);
        scene.checkFail.gameObject.SendMessage ("OnTriggerEnter", hero.GetComponent<Collider> ());
        Report ("hero reached the fail trigger at " + hero.transform.position);
        // One second of frames lets a 1-second Invoke, such as the delayed game-over box in
        // SetGameOver, come due.
        RunFor (1);
        Report ("a second later");
        WatchVideo (0);
        Report ("reward sent, hero at " + hero.transform.position + ", collider on " + hero.GetComponent<Collider> ().enabled);

        Console.WriteLine ("\n4. The hero reaches the roof and the chest");
        hero.transform.position = scene.roof.transform.position;
        scene.roof.SendMessage ("OnCollisionEnter", new Collision { gameObject = hero });
        Report ("roof, walk " + Modules.inputManager.Move + ", roof sound " + scene.game.audioRoof.isPlaying + ", level text " + scene.game.textLevel.gameObject.activeSelf);
        scene.chestTrigger.SendMessage ("OnTriggerEnter", hero.GetComponent<Collider> ());
        Report ("chest opened, walk " + Modules.inputManager.Move);
        RunFor (1);
        Report ("a second later");

        Console.WriteLine ("\n5. The hero store");
        scene.store.CallStart ();
        scene.store.listHeros.transform.GetChild (1).GetComponent<ButtonHero> ().ButHeroClick ();
        Console.WriteLine ("hero 1 shown, cost " + scene.store.buttonCost.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text);
        scene.store.ButBuy ();
        Report ("buy with too few coins");
        WatchVideo (1);
        scene.store.ButBuy ();
        Report ("bought, saved hero " + PlayerPrefs.GetInt ("IdHeroSelect") + ", saved unlocked " + PlayerPrefs.GetString ("ListHeroUnlock"));
    }

    /// <summary>
    /// Sets the video type before showing the ad, then hands AdController the reward answer the
    /// Java side would send, so the whole reward runs before the next frame.
    /// </summary>
    static void WatchVideo (int type)
    {
        Modules.typeWatchVideo = type;
        scene.ads.showRewardVideo ();
        scene.ads.onAppLovinEventReceived ("REWARDAPPROVEDINFO");
    }

    /// <summary>
    /// Checks the condition before each frame, so it returns 0 when the condition is already false;
    /// the cap of 1000 frames (20 s) ends a wait that never clears.
    /// </summary>
    static int RunWhile (Func<bool> condition)
    {
        int frames = 0;
        while (condition () && frames < 1000) {
            Host.Frame (Frame);
            frames++;
        }
        return frames;
    }

    static void RunFor (float seconds)
    {
        for (float t = 0; t < seconds; t += Frame) {
            Host.Frame (Frame);
        }
    }

    static void Report (string what)
    {
        string boxes = "";
        // activeSelf ignores parents, so a box counts as shown when its own flag is set.
        foreach (GameObject box in new [] { scene.levelList.gameObject, scene.game.boxGameOver, scene.game.boxGameWin }) {
            boxes += box.activeSelf ? " " + box.name : "";
        }
        Console.WriteLine ($"{what}: coins {Modules.playerCoin}, unlocked {Modules.levelUnlocked}, hero {Modules.idHeroSelect}, lockControll {Modules.lockControll}, gameOver {Modules.gameOver}, boxes shown:{boxes}");
    }
}
