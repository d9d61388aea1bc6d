// The engine's part that the editor's scenes and prefabs would hold, built in code with blank
// placeholders for art: one builder a scene, one maker a Resources.Load path, and the services
// object made once before the first scene.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Bone names shared by Character, Ragdoll and the hit detectors in Level. The detectors look
    /// the bones up by these names under "mixamorig:Hips".
    /// </summary>
    static readonly string[] bodyParts = { "Head", "Spine", "LeftUpLeg" };

    /// <summary>A fresh start: everything reset, the saved values read, the services made, "Menu" loaded.</summary>
    public static void Boot(string prefsFile)
    {
        PlayerPrefs.file = prefsFile;
        Engine.Reset();
        // Scene names must match the ones the game loads, as LevelSelection does with "Loading"
        // and "Menu". Each builder makes that scene's objects from nothing.
        Engine.Scene("Menu", Menu);
        Engine.Scene("LevelSelection", () => { MainCamera(); Make<LevelSelection>("LevelSelection"); });
        Engine.Scene("Loading", Loading);
        Engine.Scene("InGame", InGame);
        // The arrow carries a BoxCollider so Program.Hit has a collider to hand to a trigger
        // target.
        Engine.Prefab("Arrow", () => { var a = Make<ArrowHandler>("Arrow"); a.gameObject.AddComponent<BoxCollider>(); return a.gameObject; });
        Engine.Prefab("BloodSplat", () => Make<BlootSplatHandler>("BloodSplat").gameObject);
        Engine.Prefab("MenuBg", () => Make<MenuClipBg>("MenuBg").gameObject);
        Engine.Prefab("FatyGuyRadDoll0", () => Ragdoll("FatyGuyRadDoll0"));
        Engine.Prefab("FatyGuyRadDoll1", () => Ragdoll("FatyGuyRadDoll1"));
        Engine.Prefab("FatyGuyRadDoll2", () => Ragdoll("FatyGuyRadDoll2"));
        Engine.Prefab("AppleEffect", () => { var e = Make<FadeHandler>("AppleEffect"); e.gameObject.AddComponent<MeshRenderer>(); return e.gameObject; });
        // The foreach variable is fresh on each pass, so each maker names its object after its own
        // entry.
        foreach (var blank in new[] { "ClickClip", "LevelCompletedClip", "Claim", "arrowDummyinHand", "ArrowDummy", "BloodDamage" })
            Engine.Prefab(blank, () => new GameObject(blank));
        foreach (var clip in new[] { "BowReady", "ArcherySpawn", "Killed" })
            Engine.Prefab(clip, () => new AudioClip { name = clip });
        // JAllCalls marks this whole object DontDestroyOnLoad, so the six services made here
        // outlive every scene change. They exist before Menu is loaded below.
        var services = new GameObject("Services");
        services.AddComponent<JAllCalls>();
        services.AddComponent<JAdController>();
        services.AddComponent<JHeyZap>();
        services.AddComponent<JUnityAds>();
        services.AddComponent<JInApp>();
        services.AddComponent<JNotification>();
        Engine.Load("Menu");
    }

    static void Menu()
    {
        MainCamera();
        var m = Make<MenuMadness>("MenuMadness");
        // Fill first creates the field objects, and the Animators below go onto those objects, so
        // this order matters. Only loadingPanel starts inactive.
        Fill(m, "loadingPanel");
        foreach (var o in new[] { m.TitleObj, m.panelObj, m.panel_setting, m.panel_Store, m.fadeObj }) o.AddComponent<Animator>();
        // Start positions as a scene would set them. Show reports an object's position only once
        // it moves away from where it was at load.
        Place(m.playBtn_Menu, 1133, 0);
        Place(m.backBtn_bowSelection, -1330, 0);
        foreach (var o in new[] { m.settingBtn_Bow, m.storeBtn_Bow, m.moreGameBtn_Bow }) Place(o, 1330, 0);
        Place(m.backBtn_Settings, -1330, 0);
        Place(m.backBtn_Store, -1330, 0);
        Place(m.earnCoin_Store, 0, -330);
        // Six bow buttons, numbered 0 to 5, like the six bow meshes that Archer makes.
        for (var i = 0; i < 6; i++)
        {
            var b = Make<BowButton>("BowButton" + i);
            b.bowNo = i;
            Fill(b);
        }
        var sound = new GameObject("SoundButton");
        // The Image goes on the button object itself, since Fill only makes child objects for
        // SoundOnOff's empty fields.
        sound.AddComponent<Image>();
        Fill(sound.AddComponent<SoundOnOff>());
        Make<DailyReward>("DailyReward");
    }

    static void Loading()
    {
        MainCamera();
        var l = Make<Loading>("Loading");
        // The texture field is set by hand, on the same object.
        l.loadingTexture = l.gameObject.AddComponent<GUITexture>();
    }

    static void InGame()
    {
        // The camera sits under a rig tagged "Cam1". ArcheryPlayerCam is added before the archer
        // is built, and CamHandler after.
        var rig = new GameObject("CameraRig") { tag = "Cam1" };
        var cam = MainCamera();
        cam.transform.parent = rig.transform;
        cam.AddComponent<ArcheryPlayerCam>();
        Archer();
        cam.AddComponent<CamHandler>();

        var gm = Make<GameManager>("GameManager");
        // 41 slots so that levels[n] is level n for n from 1 to 40; slot 0 stays null.
        gm.levels = new GameObject[41];
        for (var n = 1; n <= 40; n++) gm.levels[n] = Level(n);
        // Three inactive stars, Star1 to Star3, made as children of the manager.
        gm.stars_Com = Enumerable.Range(1, 3).Select(i => Child(gm.gameObject, "Star" + i, false)).ToArray();
        var help = Make<HelpManager>("Help");
        Fill(help, "first", "second", "third");
        // Help is filled with its three steps inactive, and then the whole panel is switched off.
        help.gameObject.SetActive(false);
        gm.helpObj = help.gameObject;
        // These named fields start inactive; GameManager's other empty GameObject fields become
        // active children.
        Fill(gm, "Pause_Panel", "giftObj", "giftValuePopUp", "loadingPanel", "watchVideo", "rateIt", "timerCom", "arrowCom",
            "playBtn_Com", "retry_Btn_fail", "rate_Btn_Failed", "watch_Btn_Failed");
        // levelBonusPanel exists only after Fill above has run, so its Animator is added here.
        gm.levelBonusPanel.AddComponent<Animator>();
        Place(gm.coins_SaveMe, 1330, 0);
        Place(gm.bottomStuff_Com, 0, -286);
        Place(gm.bottomStuff_Failed, 0, -286);

        var button = new GameObject("ButtonMe");
        button.AddComponent<GUITexture>();
        button.AddComponent<ButtonMe>().size = new Vector2(200, 200);
    }

    /// <summary>Level n: 2 to 4 apples on a character, as many shuffle points, and a bystander.</summary>
    static GameObject Level(int n)
    {
        var lm = Make<LevelManager>("Level" + n);
        var level = lm.gameObject;
        // Apples per level cycle 2, 3, 4: level 1 has 2, level 3 has 4, level 4 has 2 again, and
        // level 40 has 2.
        var count = 2 + (n - 1) % 3;
        var character = Character("Character", 0).gameObject;
        character.AddComponent<FatyGuyStaticHolder>();
        Parent(character, level);
        foreach (var part in bodyParts)
        {
            // Finds each bone by path under the hips that Character made. The trigger collider
            // makes Program.Hit send OnTriggerEnter to this detector's object.
            var hit = character.transform.Find("mixamorig:Hips/" + part).gameObject.AddComponent<Hit_Detector>();
            hit.parentObj = character;
            hit.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        }
        lm.appletoDrop = new GameObject[count];
        lm.pointtoPlace = new GameObject[count];
        for (var i = 0; i < count; i++)
        {
            // Apples and their points share positions: 0.4 apart starting from x 0, at height 1.9
            // and depth 10 in the level's space.
            var apple = Child(level, "Apple" + (i + 1), true);
            apple.tag = "Apple";
            apple.transform.localPosition = new Vector3(i * 0.4f, 1.9f, 10);
            apple.AddComponent<AppleHandler>();
            apple.AddComponent<BoxCollider>();
            Child(apple, "slice1", true);
            Child(apple, "slice2", true);
            Child(apple, "not", true);
            // Each apple's camera exists but starts disabled.
            Child(apple, "Camera", true).AddComponent<Camera>().enabled = false;
            lm.appletoDrop[i] = apple;
            lm.pointtoPlace[i] = Child(level, "Point" + (i + 1), true);
            lm.pointtoPlace[i].transform.localPosition = new Vector3(i * 0.4f, 1.9f, 10);
        }
        // The bystander is created at x 3; the character is created at x 0.
        var bystander = Character("Bystander", 3);
        bystander.AddComponent<DressChanger>().meshObj = new GameObject[3];
        Parent(bystander, level);
        // The shuffler handles only the first apple and its point.
        var shuffler = Child(level, "Shuffler", true).AddComponent<AppleShuffler>();
        shuffler.appletoDrop = new[] { lm.appletoDrop[0] };
        shuffler.pointtoPlace = new[] { lm.pointtoPlace[0] };
        lm.otherToDrop = new[] { bystander };
        lm.otherSuffler = new[] { shuffler.gameObject };
        lm.fatyGuys = new[] { character };
        level.SetActive(false);
        return level;
    }

    /// <summary>A figure with its three outfits and the bones a ragdoll mirrors by name.</summary>
    static GameObject Character(string name, float x)
    {
        var body = new GameObject(name);
        body.transform.position = new Vector3(x, 0, 10);
        foreach (var outfit in new[] { "fatyGuy", "fatyGuy 1", "fatyGuy 2" }) Child(body, outfit, true).AddComponent<SkinnedMeshRenderer>();
        Child(body, "Root", true);
        var hips = Child(body, "mixamorig:Hips", true);
        // The hips sit one unit above the body, with the bones placed at the hips' origin.
        hips.transform.localPosition = new Vector3(0, 1, 0);
        foreach (var part in bodyParts) Child(hips, part, true);
        return body;
    }

    static GameObject Ragdoll(string name)
    {
        var doll = new GameObject(name);
        var root = Child(doll, "Root", true);
        // The ragdoll's root has a Rigidbody with gravity turned off.
        root.AddComponent<Rigidbody>().useGravity = false;
        root.AddComponent<EnableRigidbody>();
        var hips = Child(doll, "mixamorig:Hips", true);
        foreach (var part in bodyParts) Child(hips, part, true);
        Child(doll, "TargetToLook", true);
        return doll;
    }

    static void Archer()
    {
        var player = Make<ArcheryPlayer>("Archer");
        player.gameObject.AddComponent<Animator>();
        player.gameObject.AddComponent<BowAnimator>();
        player.spineObj = Child(player.gameObject, "ArcherSpine", true);
        var hand = Child(player.spineObj, "Hand", true);
        var bow = Child(hand, "Bow", true);
        player.arrowInstPoint = Child(bow, "ArrowPoint", true);
        // Six bow meshes, bow0 to bow5, all hidden.
        for (var i = 0; i < 6; i++) Child(bow, "bow" + i, true).AddComponent<MeshRenderer>().enabled = false;
    }

    static GameObject MainCamera()
    {
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        return cam;
    }

    static T Make<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    /// <summary>
    /// New children start at the parent's origin with the given active state.
    /// </summary>
    static GameObject Child(GameObject parent, string name, bool active)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
        child.SetActive(active);
        return child;
    }

    static void Parent(GameObject child, GameObject parent) { child.transform.parent = parent.transform; }

    static void Place(GameObject o, float x, float y) { o.transform.localPosition = new Vector3(x, y, 0); }

    /// <summary>
    /// Fills the component's empty object fields with new child objects named after the fields, as
    /// a scene holds them; the named ones start inactive.
    /// </summary>
    static void Fill(Component c, params string[] inactive)
    {
        foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // Fields that are already set are kept, as are fields declared in the engine's own
            // assembly, such as those a MonoBehaviour inherits.
            if (f.GetValue(c) != null || f.DeclaringType.Assembly == typeof(UnityEngine.Object).Assembly) continue;
            var t = f.FieldType;
            object value = null;
            // A Sprite gets the field's name. A GameObject or Transform field gets a child named
            // after the field, and a Component field gets a child carrying that component type. An
            // array of engine objects becomes an empty array, and any other type stays unset.
            if (t == typeof(Sprite)) value = new Sprite { name = f.Name };
            else if (t == typeof(GameObject)) value = Child(c.gameObject, f.Name, !inactive.Contains(f.Name));
            else if (t == typeof(Transform)) value = Child(c.gameObject, f.Name, true).transform;
            else if (typeof(Component).IsAssignableFrom(t)) value = Child(c.gameObject, f.Name, true).AddComponent(t);
            else if (t.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(t.GetElementType())) value = Array.CreateInstance(t.GetElementType(), 0);
            if (value != null) f.SetValue(c, value);
        }
    }
}

/// <summary>The archer's animator controller: "BowInstant" once Index has been 1 for the draw time, else idle.</summary>
public class BowAnimator : MonoBehaviour
{
    public const float drawTime = 1f;
    float held;

    void Update()
    {
        var animator = GetComponent<Animator>();
        // Time with Index at 1 adds up frame by frame, and any other value resets it. At 30 frames
        // a second it takes about 30 frames to reach drawTime.
        held = animator.GetInteger("Index") == 1 ? held + Time.deltaTime : 0;
        animator.Play(held >= drawTime ? "BowInstant" : "Idle");
    }
}
