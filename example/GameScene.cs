/*
 * Builds in code the scene the game scripts expect, under one root that stays inactive while
 * objects, components and references are set, then activates it so each component's Awake and
 * OnEnable run only once its fields are filled. The hero prefabs are kept out of the scene and
 * only copied in by GameManager when a level starts. Build hands back the pieces that Program
 * drives directly.
 */
using System.Collections.Generic;
using DiasGames.ThirdPersonSystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene as Unity would load it: every object, component and reference set, then woken.
/// </summary>
public class GameScene
{
    public GameManager game;
    public CameraFollower cameraFollower;
    public BoxLevelList levelList;
    public BoxHeroStore store;
    public CheckFail checkFail;
    public GameObject obstacle, ground, roof, chest, chestTrigger, arrow;
    public AdController ads;

    public static GameScene Build ()
    {
        GameScene s = new GameScene ();
        GameObject root = Make ("Scene", null);
        // Made inactive before anything is added: AddComponent wakes a component only when its
        // object is live, so every script below waits for the activation at the end of Build.
        root.SetActive (false);

        GameObject containCamera = Make ("ContainCamera", root);
        containCamera.transform.position = new Vector3 (0, 10, -20);
        containCamera.AddComponent<Animator> ();
        s.cameraFollower = containCamera.AddComponent<CameraFollower> ();
        s.cameraFollower.offset = new Vector3 (0, 5, -15);
        GameObject mainCamera = Make ("Main Camera", containCamera);
        mainCamera.tag = "MainCamera";
        mainCamera.transform.forward = new Vector3 (0, -0.5f, 0.866f);
        mainCamera.AddComponent<Camera> ();

        GameObject failParent = Make ("FailParent", root);
        s.checkFail = Make ("CheckFail", failParent).AddComponent<CheckFail> ();
        s.checkFail.myParent = failParent;
        s.checkFail.gameObject.AddComponent<Collider> ();

        s.game = Make ("GameManager", root).AddComponent<GameManager> ();
        GameManager game = s.game;
        // Two hero prefabs: id 0 costs nothing and is the one LoadData treats as owned by default;
        // id 1 costs 500, the price the store step in Program has to pay.
        game.listCharacters = new List<GameObject> { Hero (0, 0), Hero (1, 500) };
        game.containCamera = containCamera;
        // Boxes and effects made with active false stay hidden after the root activates, because
        // activation only passes down to children whose own activeSelf is true.
        game.guideFirstTime = Make ("GuideFirstTime", root, false);
        game.menu = Make ("Menu", root);
        game.boxGameOver = Make ("BoxGameOver", root, false);
        game.boxGameWin = Make ("BoxGameWin", root, false);
        game.checkFail = s.checkFail;
        game.pointStart = Make ("PointStart", root).transform;
        game.textLevel = Make ("TextLevel", root).AddComponent<Text> ();
        game.effectArrow = Make ("EffectArrow", root, false);
        game.effectObstacle = Make ("EffectObstacle", root, false);
        game.particleUnlock = Make ("ParticleUnlock", root, false);
        foreach (GameObject effect in new [] { game.effectArrow, game.effectObstacle, game.particleUnlock }) {
            effect.AddComponent<DisableMe> ();
        }
        // Every public AudioSource field of GameManager gets its own component, assigned straight
        // from AddComponent; fetching them with GetComponent would hand the same first source to
        // all ten fields.
        foreach (var field in typeof(GameManager).GetFields ()) {
            if (field.FieldType == typeof(AudioSource)) {
                field.SetValue (game, game.gameObject.AddComponent<AudioSource> ());
            }
        }

        // The level list starts hidden; Program's opening of it is what first wakes BoxLevelList.
        GameObject boxLevel = Make ("BoxLevelList", root, false);
        boxLevel.AddComponent<Animator> ();
        s.levelList = boxLevel.AddComponent<BoxLevelList> ();
        boxLevel.AddComponent<DisableMe> ();
        s.levelList.listLevel = Make ("ListLevel", boxLevel);
        // One ButtonLevel with Background then Text children sits under ListLevel; Program reads
        // ListLevel's child count and clicks its child 0.
        GameObject buttonLevel = Make ("ButtonLevel", s.levelList.listLevel);
        buttonLevel.AddComponent<ButtonLevel> ();
        Make ("Background", buttonLevel);
        Make ("Text", buttonLevel).AddComponent<Text> ();
        s.levelList.textPage = Make ("TextPage", boxLevel).AddComponent<Text> ();

        GameObject boxStore = Make ("BoxHeroStore", root);
        boxStore.AddComponent<Animator> ();
        s.store = boxStore.AddComponent<BoxHeroStore> ();
        s.store.borderNormal = new Color (1, 1, 1);
        s.store.borderSelected = new Color (1, 0.8f, 0);
        s.store.listHeros = Make ("ListHeros", boxStore);
        // Hero button with Icon and Border images in that order; Program clicks child 1 of
        // ListHeros after CallStart.
        GameObject buttonHero = Make ("ButtonHero", s.store.listHeros);
        buttonHero.AddComponent<ButtonHero> ();
        Make ("Icon", buttonHero).AddComponent<Image> ();
        Make ("Border", buttonHero).AddComponent<Image> ();
        s.store.containShow = Make ("ContainShow", boxStore);
        s.store.buttonCost = Make ("ButtonCost", boxStore);
        // ButtonCost's children keep this order, Select then Cost, because Program reads the price
        // from child 1's Text.
        Make ("Text", Make ("Select", s.store.buttonCost)).AddComponent<Text> ();
        Make ("Text", Make ("Cost", s.store.buttonCost)).AddComponent<Text> ();

        // Level layout along y: arrow at 20, obstacle at 30, roof and chest at 80. Contacts are
        // not detected, so Program sends them to these objects itself.
        s.ground = Make ("Ground", root);
        s.ground.AddComponent<CollGround> ();
        s.arrow = Make ("Arrow", root);
        s.arrow.transform.position = new Vector3 (0, 20, 0);
        s.arrow.AddComponent<CollArrowUp> ();
        s.obstacle = Make ("Obstacle", root);
        s.obstacle.transform.position = new Vector3 (0, 30, 0);
        s.obstacle.AddComponent<CollObstacle> ();
        s.obstacle.AddComponent<Collider> ();
        s.chest = Make ("Chest", root);
        s.chest.transform.position = new Vector3 (4, 80, 2);
        s.chest.AddComponent<Animator> ();
        s.roof = Make ("Roof", root);
        s.roof.transform.position = new Vector3 (0, 80, 0);
        s.roof.AddComponent<CollRoof> ().myChest = s.chest;
        s.chestTrigger = Make ("ChestTrigger", root);
        s.chestTrigger.transform.position = s.chest.transform.position;
        s.chestTrigger.AddComponent<CollFinal> ().myChest = s.chest;

        s.ads = Make ("AdController", root).AddComponent<AdController> ();

        root.SetActive (true);
        return s;
    }

    static GameObject Hero (int id, int cost)
    {
        // Host.Prefab takes the object out of the scene at once, so the components added after it
        // are never woken, get no frames and are not found by tag or overlap searches; only copies
        // made by Instantiate play.
        GameObject hero = Host.Prefab (new GameObject ("Hero" + id));
        hero.layer = LayerMask.NameToLayer ("Character");
        Characters characters = hero.AddComponent<Characters> ();
        characters.id = id;
        characters.cost = cost;
        characters.icon = new Sprite ();
        characters.model = Host.Prefab (new GameObject ("Model" + id));
        hero.AddComponent<Animator> ();
        hero.AddComponent<AnimatorManager> ();
        hero.AddComponent<Rigidbody> ();
        hero.AddComponent<Collider> ();
        hero.AddComponent<UnityInputManager> ();
        return hero;
    }

    static GameObject Make (string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject (name);
        // A null parent leaves the object at the top level; under the inactive root,
        // SetActive(true) here wakes nothing.
        go.transform.SetParent (parent?.transform);
        go.SetActive (active);
        return go;
    }
}
