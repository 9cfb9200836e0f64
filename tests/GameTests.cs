/*
 * Drives the game's scene through xUnit facts by stepping simulated frames with Run and firing
 * trigger or collision messages by hand, then checking menus, the store, obstacles, the chest, ads
 * and saves. Each instance deletes all PlayerPrefs, resets the statics of Modules and
 * AdController, empties the recorded activity calls and builds a fresh GameScene. Every test
 * shares these statics, so parallel runs are turned off for the assembly. Load can be called again
 * inside a test to act as a restart that keeps the saves.
 */
using System;
using System.IO;
using System.Reflection;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test loads the example's scene anew, with the game's statics and the saves cleared.
public class GameTests
{
    /// <summary>
    /// Replaced by each Load, so objects taken from an earlier scene are not part of the new one.
    /// </summary>
    GameScene scene;

    /// <summary>
    /// Read from Modules.myHeroNow on every use rather than cached, so it follows whichever hero
    /// PlayGame or Load last set.
    /// </summary>
    GameObject Hero => Modules.myHeroNow;

    public GameTests ()
    {
        // Only the constructor deletes the saves; Load keeps them, which
        // SavesComeBackOnTheNextStart relies on.
        PlayerPrefs.DeleteAll ();
        Load ();
    }

    // A new start: the scene and the statics anew, the saves kept.
    void Load ()
    {
        Host.Clear ();
        // Invoking the type initializer again reruns Modules' static initializers and puts its
        // statics back to their declared values; TypeInitializer is null if Modules has no static
        // initialization, and this line would then throw.
        typeof(Modules).TypeInitializer.Invoke (null, null);
        // The private static checkExist is set back to false by reflection so a value left by an
        // earlier scene's AdController does not carry over; if the field is renamed, GetField
        // returns null and the call throws.
        typeof(AdController).GetField ("checkExist", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, false);
        // Tests compare the exact list of recorded activity calls, so it has to start empty.
        AndroidJavaObject.activityCalls.Clear ();
        scene = GameScene.Build ();
    }

    /// <summary>
    /// Steps fixed 0.02 s frames: Run (0.02f) gives exactly one frame, because t reaches 0.02 and
    /// stops, and Run (1) gives about 50 frames, give or take one from float rounding.
    /// </summary>
    static void Run (float seconds)
    {
        for (float t = 0; t < seconds; t += 0.02f) {
            Host.Frame (0.02f);
        }
    }

    /// <summary>
    /// Sends OnTriggerEnter with the hero's collider straight to the target's components, as if the
    /// hero had entered its trigger, without any physics step.
    /// </summary>
    void Touch (GameObject target)
    {
        target.SendMessage ("OnTriggerEnter", Hero.GetComponent<Collider> ());
    }

    static string Text (Transform t) => t.GetComponent<Text> ().text;

    /// <summary>
    /// Pages hold nine levels: with 20 unlocked the pages are 1–9, 10–18 and 19–20, so the list
    /// opens on page 3 with two buttons. Next on the last page wraps to page 1, and going back
    /// twice from page 1 lands on page 2.
    /// </summary>
    [Fact]
    public void LevelListOpensOnLastPageWrapsAndPlaysTheClickedLevel ()
    {
        Modules.levelUnlocked = 20;
        scene.levelList.gameObject.SetActive (true);
        Run (0.02f);
        Transform list = scene.levelList.listLevel.transform;
        Assert.Equal ("3", scene.levelList.textPage.text);
        Assert.Equal (new [] { "19", "20" }, new [] { Text (list.GetChild (0).GetChild (1)), Text (list.GetChild (1).GetChild (1)) });
        scene.levelList.ButNextPage ();
        Run (0.02f);
        Assert.Equal ("1", scene.levelList.textPage.text);
        Assert.Equal (9, list.childCount);
        scene.levelList.ButBackPage ();
        scene.levelList.ButBackPage ();
        Run (0.02f);
        Assert.Equal ("2", scene.levelList.textPage.text);

        Modules.levelUnlocked = 18;
        // CallStart runs the list's setup again so that the new unlocked count of 18 is used; 18
        // fills page 2 exactly.
        scene.levelList.CallStart ();
        Run (0.02f);
        Assert.Equal ("2", scene.levelList.textPage.text);
        Assert.Equal (9, list.childCount);

        // Child 8 on page 2 is level 18; clicking it plays that level with hero 0, the default
        // selection, and hides the menu.
        list.GetChild (8).GetComponent<ButtonLevel> ().ButLevelClick ();
        Assert.Equal (18, Modules.levelSelected);
        Assert.Equal (0, Hero.GetComponent<Characters> ().id);
        Assert.False (scene.game.menu.activeSelf);
        Assert.Equal ("LEVEL 18", scene.game.textLevel.text);
    }

    [Fact]
    public void LevelStartLocksControlUntilTheCameraCatchesUpAndShowsTheGuideOnce ()
    {
        scene.levelList.PlayGame (1);
        Run (1);
        Assert.True (Modules.lockControll);
        // Jumping the camera animator to its idle state ends the intro early, after which control
        // is expected to unlock and the camera to come within 0.5 of its offset.
        scene.cameraFollower.GetComponent<Animator> ().Play ("ContainCameraIdle");
        Run (3);
        Assert.False (Modules.lockControll);
        Assert.True (Vector3.Distance (scene.cameraFollower.transform.position, scene.cameraFollower.offset) <= 0.5f);
        Assert.True (scene.game.audioPlay.isPlaying);
        Assert.True (scene.game.guideFirstTime.activeSelf);

        // With the guide hidden by hand, a second start of level 1 must not show it again.
        scene.game.guideFirstTime.SetActive (false);
        scene.levelList.PlayGame (1);
        scene.cameraFollower.GetComponent<Animator> ().Play ("ContainCameraIdle");
        Run (3);
        Assert.False (Modules.lockControll);
        Assert.False (scene.game.guideFirstTime.activeSelf);
    }

    [Fact]
    public void HeroStoreSelectsAndBuysHeroesAndRefusesTooFewCoins ()
    {
        scene.store.CallStart ();
        Transform buttons = scene.store.listHeros.transform;
        Transform cost = scene.store.buttonCost.transform;
        // Two heroes give two buttons. Child 0 of buttonCost is the button for an owned hero and
        // child 1 carries the price.
        Assert.Equal (2, buttons.childCount);
        Assert.Equal (scene.store.borderSelected, buttons.GetChild (0).GetChild (1).GetComponent<Image> ().color);
        Assert.Equal ("选择", Text (cost.GetChild (0).GetChild (0)));

        buttons.GetChild (1).GetComponent<ButtonHero> ().ButHeroClick ();
        Assert.Equal ("500", Text (cost.GetChild (1).GetChild (0)));
        Run (0.02f);
        Assert.Equal (1, scene.store.containShow.transform.childCount);
        // 499 coins is one short of the 500 price, so the purchase is refused with a message to
        // the activity, and coins and selection stay unchanged.
        Modules.UpdatePlayerCoin (499, false, true);
        scene.store.ButBuy ();
        Assert.Equal (new [] { "金币不足" }, AndroidJavaObject.activityCalls);
        Assert.Equal (499, Modules.playerCoin);
        Assert.Equal (0, Modules.idHeroSelect);

        // Adding 1 reaches exactly 500: buying leaves 0 coins, selects hero 1 and saves the unlock
        // list as "0,1".
        Modules.UpdatePlayerCoin (1, false, true);
        scene.store.ButBuy ();
        Assert.Equal (0, Modules.playerCoin);
        Assert.Equal (1, Modules.idHeroSelect);
        Assert.Equal ("0,1", PlayerPrefs.GetString ("ListHeroUnlock"));
        Assert.Equal (scene.store.borderSelected, buttons.GetChild (1).GetChild (1).GetComponent<Image> ().color);
        Assert.True (cost.GetChild (0).gameObject.activeSelf);
        Assert.True (scene.game.particleUnlock.activeSelf);

        buttons.GetChild (0).GetComponent<ButtonHero> ().ButHeroClick ();
        Assert.Equal ("解锁", Text (cost.GetChild (0).GetChild (0)));
        // For a hero already owned, ButBuy only selects it and switches the label back.
        scene.store.ButBuy ();
        Assert.Equal (0, Modules.idHeroSelect);
        Assert.Equal ("选择", Text (cost.GetChild (0).GetChild (0)));

        scene.store.ButClose ();
        Assert.True (scene.store.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("BoxHide"));
    }

    /// <summary>
    /// Plays level 1, frees control the intro would hold, puts the hero on the obstacle, lets one
    /// frame pass and then triggers the obstacle.
    /// </summary>
    void FallFromObstacle ()
    {
        scene.levelList.PlayGame (1);
        Modules.lockControll = false;
        Hero.transform.position = scene.obstacle.transform.position;
        Run (0.02f);
        Touch (scene.obstacle);
    }

    [Fact]
    public void ObstacleBreaksAndTheHeroFalls ()
    {
        FallFromObstacle ();
        Assert.False (Hero.GetComponent<Collider> ().enabled);
        Assert.True (Hero.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Air.Falling"));
        Assert.True (Hero.GetComponent<Rigidbody> ().isKinematic);
        Assert.True (Modules.lockControll);
        Assert.True (scene.game.effectObstacle.activeSelf);
        Run (0.5f);
        // Unity's overloaded == makes a destroyed object equal null, so this checks that the
        // obstacle has been destroyed within half a second.
        Assert.True (scene.obstacle == null);
        Assert.True (Hero.transform.position.y < 30);
    }

    [Fact]
    public void FailTriggerTrailsTheHeroAndEndsTheGame ()
    {
        FallFromObstacle ();
        Transform fail = scene.checkFail.myParent.transform;
        // The fail trigger is expected to stay at y 20 while the hero falls.
        Assert.Equal (20, fail.position.y);
        Run (0.5f);
        Assert.Equal (20, fail.position.y);

        Vector3 cameraAt = scene.cameraFollower.transform.position;
        Touch (scene.checkFail.gameObject);
        Assert.True (Modules.gameOver);
        // The camera stays where it was at the touch, and the game-over box must not appear before
        // about 0.9 s but must appear by about 1.1 s.
        Run (0.9f);
        Assert.False (scene.game.boxGameOver.activeSelf);
        Assert.Equal (cameraAt, scene.cameraFollower.transform.position);
        Run (0.2f);
        Assert.True (scene.game.boxGameOver.activeSelf);

        scene.game.boxGameOver.SetActive (false);
        // Landing on the ground also brings up the game-over box, at once and without waiting.
        scene.ground.SendMessage ("OnCollisionEnter", new Collision { gameObject = Hero });
        Assert.True (scene.game.boxGameOver.activeSelf);
    }

    [Fact]
    public void ArrowShowsOnlyFromLevelTenAndLiftsTheHeroUnlessLocked ()
    {
        // The second arrow is copied while level 10 is selected, so it survives; seeding Random
        // with 14 both times makes any random choice on start the same, leaving the level as the
        // only difference.
        scene.levelList.PlayGame (10);
        GameObject second = UnityEngine.Object.Instantiate (scene.arrow);
        UnityEngine.Random.InitState (14);
        Run (0.02f);
        Assert.True (scene.arrow != null);
        Modules.levelSelected = 9;
        UnityEngine.Random.InitState (14);
        GameObject early = UnityEngine.Object.Instantiate (scene.arrow);
        Run (0.02f);
        // At level 9 a fresh arrow is gone after its first frame.
        Assert.True (early == null);

        Modules.lockControll = false;
        Touch (scene.arrow);
        Assert.Equal (8, Hero.transform.position.y);
        Assert.True (scene.game.effectArrow.activeSelf);
        // With control locked, touching the second arrow must leave the hero at y 8.
        Modules.lockControll = true;
        Touch (second);
        Assert.Equal (8, Hero.transform.position.y);
    }

    [Fact]
    public void RoofStartsOneWalkTowardTheChestOnTheLargerAxis ()
    {
        scene.levelList.PlayGame (1);
        Modules.lockControll = false;
        Hero.transform.position = scene.roof.transform.position;
        scene.roof.SendMessage ("OnCollisionEnter", new Collision { gameObject = Hero });
        // A roof hit walks the hero toward the chest, scaled so that the larger axis is 1, locks
        // control and starts the climb camera.
        Assert.Equal (new Vector2 (1, 0.5f), Modules.inputManager.Move);
        Assert.True (scene.game.audioRoof.isPlaying);
        Assert.True (scene.game.audioFirstStep.isPlaying);
        Assert.False (scene.game.textLevel.gameObject.activeSelf);
        Assert.True (scene.cameraFollower.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("ContainCameraToHigh"));

        scene.chest.transform.position = new Vector3 (-1, 80, -4);
        // Control is still locked from the first hit, so this hit changes nothing.
        scene.roof.SendMessage ("OnCollisionEnter", new Collision { gameObject = Hero });
        Assert.Equal (new Vector2 (1, 0.5f), Modules.inputManager.Move);
        Modules.lockControll = false;
        scene.roof.SendMessage ("OnCollisionEnter", new Collision { gameObject = Hero });
        // The expected (-0.25, -1) is the chest's x,z offset divided by its larger absolute part,
        // for example (-1, -4) / 4 if the hero sits at x = z = 0.
        Assert.Equal (new Vector2 (-0.25f, -1), Modules.inputManager.Move);
    }

    [Fact]
    public void ChestPaysAndUnlocksOnlyOnTheHighestLevel ()
    {
        scene.levelList.PlayGame (1);
        Modules.inputManager.Move = new Vector2 (1, 0);
        Touch (scene.chestTrigger);
        // Opening the chest on the highest unlocked level pays 300, saves level 2 as unlocked,
        // stops the walk and freezes the hero.
        Assert.Equal (300, Modules.playerCoin);
        Assert.Equal (2, PlayerPrefs.GetInt ("LevelUnlocked"));
        Assert.Equal (Vector2.zero, Modules.inputManager.Move);
        Assert.True (Hero.GetComponent<Rigidbody> ().isKinematic);
        Assert.True (scene.chest.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("ChestOpen"));
        Run (0.9f);
        Assert.False (scene.game.boxGameWin.activeSelf);
        Run (0.2f);
        Assert.True (scene.game.boxGameWin.activeSelf);

        // Replaying level 1 pays another 300, giving 600, but leaves the unlocked level at 2.
        scene.levelList.PlayGame (1);
        Touch (scene.chestTrigger);
        Assert.Equal (600, Modules.playerCoin);
        Assert.Equal (2, Modules.levelUnlocked);
    }

    [Fact]
    public void AdsRunThroughTheActivityAndRewardsReviveOrPay ()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter ();
        Console.SetOut (output);
        GameObject copy = UnityEngine.Object.Instantiate (scene.ads.gameObject);
        Run (0.02f);
        // The console is restored before any assert, so a failing assert cannot leave output
        // captured.
        Console.SetOut (console);
        // A second AdController copy is gone after its first frame.
        Assert.True (copy == null);
        Assert.Contains ("[analytics] started", output.ToString ());

        scene.ads.showInterstitial ();
        scene.ads.showRewardVideo ();
        scene.ads.ShowMSG ("hello");
        Assert.Equal (new [] { "ShowInterstitial20", "ShowRewardVideo", "hello" }, AndroidJavaObject.activityCalls);

        FallFromObstacle ();
        Run (1);
        Modules.typeWatchVideo = 0;
        // With typeWatchVideo 0 the reward revives the hero at y 30; one frame later the falling
        // component is removed and collider, physics and control are back.
        scene.ads.onAppLovinEventReceived ("REWARDAPPROVEDINFO");
        Assert.Equal (30, Hero.transform.position.y);
        Run (0.02f);
        Assert.True (Hero.GetComponent<MoveDown> () == null);
        Assert.True (Hero.GetComponent<Collider> ().enabled);
        Assert.False (Hero.GetComponent<Rigidbody> ().isKinematic);
        Assert.False (Modules.gameOver || Modules.lockControll);

        Modules.typeWatchVideo = 1;
        // With typeWatchVideo 1 the reward pays 200, which is saved at once.
        scene.ads.onAppLovinEventReceived ("REWARDAPPROVEDINFO");
        Assert.Equal (200, PlayerPrefs.GetInt ("PlayerCoin"));
    }

    [Fact]
    public void SavesComeBackOnTheNextStart ()
    {
        // 900 coins plus 300 from the chest is 1200, and buying hero 1 for 500 leaves the 700
        // checked after Load.
        Modules.UpdatePlayerCoin (900, true, true);
        scene.levelList.PlayGame (1);
        Touch (scene.chestTrigger);
        scene.store.CallStart ();
        scene.store.UpdateSelected (1);
        scene.store.ButBuy ();

        Load ();
        Assert.Equal (700, Modules.playerCoin);
        Assert.Equal (2, Modules.levelUnlocked);
        Assert.Equal (1, Modules.idHeroSelect);
        Assert.Equal (new [] { 0, 1 }, Modules.listHeroUnlock);
        scene.levelList.PlayGame (2);
        Assert.Equal (1, Hero.GetComponent<Characters> ().id);
    }

    [Fact]
    public void HelpersDoTheirSmallJobs ()
    {
        GameObject helper = new GameObject ("Helper");
        Renderer seen = helper.AddComponent<Renderer> ();
        CheckAudioInCam audio = helper.AddComponent<CheckAudioInCam> ();
        audio.myAudio = helper.AddComponent<AudioSource> ();
        audio.myRenderer = seen;
        GameObject debug = new GameObject ("Debug") { tag = "Debug" };
        debug.AddComponent<DebugController> ().textDebug = helper.AddComponent<Text> ();
        helper.AddComponent<CharacterController> ();
        helper.AddComponent<ThidPersonExampleController> ();
        GameObject follower = new GameObject ("Follower");
        // The follower stays inactive until its target is set, so whatever it does on activation
        // sees the target at the origin, two units below it.
        follower.SetActive (false);
        follower.transform.position = new Vector3 (0, 2, 0);
        GameObject noAds = new GameObject ("NoAds");
        noAds.AddComponent<CheckBuyRemoveAd> ();
        follower.AddComponent<RelativePosition> ().target = noAds.transform;
        follower.SetActive (true);
        // Moving the target to (5, 0, 0) should carry the follower to (5, 2, 0), keeping the
        // offset of 2 in y.
        noAds.transform.position = new Vector3 (5, 0, 0);

        CnInputManager.SetAxis ("Vertical", 1);
        Run (0.02f);
        Assert.True (helper.transform.position.x == 0 && helper.transform.position.y < 0);
        // One frame of full Vertical input moves the helper 0.2 in z, about 10 units a second,
        // while gravity takes y below 0.
        Assert.Equal (0.2f, helper.transform.position.z, 4);
        Assert.Equal (new Vector3 (0, 0, 1), helper.transform.forward);
        // CnInputManager is static, so the axis is set back to 0 before it can leak into later
        // tests.
        CnInputManager.SetAxis ("Vertical", 0);
        Assert.Equal (new Vector3 (5, 2, 0), follower.transform.position);
        Assert.False (audio.myAudio.isPlaying);
        seen.isVisible = true;
        Run (0.6f);
        Assert.True (audio.myAudio.isPlaying);
        // Thirty frames of 0.02 s read as 50 frames per second.
        Assert.StartsWith ("FPS:50", helper.GetComponent<Text> ().text);
        Assert.True (noAds.activeSelf);
        PlayerPrefs.SetInt ("RemoveAd", 1);
        // Game over is expected to stop the audio, and the saved RemoveAd flag to hide the NoAds
        // object.
        Modules.gameOver = true;
        Run (0.02f);
        Assert.False (audio.myAudio.isPlaying);
        Assert.False (noAds.activeSelf);

        scene.game.effectArrow.SetActive (true);
        scene.game.effectArrow.SendMessage ("DisableAuto");
        Assert.False (scene.game.effectArrow.activeSelf);
    }
}
