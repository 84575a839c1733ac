/*
 * Builds the menu and play scenes in code. Obj and Box create objects whose root starts inactive.
 * Menu and Play add components and fill public fields directly and private ones through Set, then
 * call Activate on the roots last, so the scripts' references are in place before they run. Each
 * builder records its scene name in SceneManager.loadedScene and returns the component the caller
 * drives: MainMenu or RopeThrowController.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes as the engine's scene loader does: objects are created and wired while
/// inactive, private [SerializeField] fields through reflection, then activated.
/// </summary>
public static class Scenes
{
    /// <summary>Sets a field by name, private ones too.</summary>
    public static void Set(object target, string field, object value)
    {
        // A field name that the target's type does not declare makes GetField return null, and the
        // call then throws NullReferenceException; a value of the wrong type makes SetValue throw
        // ArgumentException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>An object at a local position; a root object starts inactive until its scene is wired.</summary>
    public static GameObject Obj(string name, GameObject parent = null, Vector3 position = default, bool active = true)
    {
        var go = new GameObject(name);
        // A root always starts inactive, whatever active says, until Activate turns it on; a child
        // takes active as given, so SettingPanel, made with false, stays hidden after its canvas
        // is activated.
        go.SetActive(active && parent != null);
        go.transform.SetParent(parent == null ? null : parent.transform);
        // Local to the parent; for a root this is its world position.
        go.transform.localPosition = position;
        go.transform.localRotation = Quaternion.identity;
        return go;
    }

    /// <summary>A box collider of the given size on the given layer.</summary>
    public static GameObject Box(string name, Vector3 center, Vector3 size, int layer)
    {
        var go = Obj(name, null, center);
        go.layer = layer;
        // The box is centred on the object's position and reaches half of size each way, so a size
        // of 10 around a centre of 5 spans 0 to 10.
        go.AddComponent<Collider>().size = size;
        return go;
    }

    /// <summary>
    /// Roots are turned on in argument order, so callers list the objects that others depend on
    /// first.
    /// </summary>
    static void Activate(params GameObject[] roots)
    {
        foreach (var root in roots) root.SetActive(true);
    }

    /// <summary>The menu scene: MainMenu with its panels and the objects it talks to.</summary>
    public static MainMenu Menu()
    {
        // SceneManager.GetSceneAt reports this name to scripts that ask which scene is loaded.
        SceneManager.loadedScene = "MainMenu";
        var canvas = Obj("Canvas");
        var menu = canvas.AddComponent<MainMenu>();
        menu.mainMenu = Obj("MainMenuPanel", canvas);
        menu.menuStart = Obj("MenuStart", menu.mainMenu);
        menu.settingPannel = Obj("SettingPanel", canvas, default, false);
        menu.storePannel = Obj("StorePanel", canvas, default, false);
        menu.loadingScreen = Obj("LoadingScreen", canvas, default, false);
        menu.selectionPannel = Obj("SelectionPanel", canvas, default, false);
        menu.lostDataPannel = Obj("LostDataPanel", canvas, default, false);
        menu.achivement = Obj("AchievementPanel", canvas, default, false);
        menu.soundBar = Obj("SoundSlider", menu.settingPannel).AddComponent<Slider>();
        menu.moneyText = Obj("MoneyText", menu.mainMenu).AddComponent<Text>();
        menu.systemMemory = Obj("SystemMemoryText", canvas).AddComponent<Text>();
        menu.loadingbar = Obj("LoadingBar", menu.loadingScreen).AddComponent<Image>();
        menu.checkBoxImage = new GameObject[3];
        // QualitySettings.names needs at least three entries here; with the names shown, the ticks
        // are LowTick, MediumTick and HighTick, one per quality level 0 to 2.
        for (int i = 0; i < 3; i++) menu.checkBoxImage[i] = Obj(QualitySettings.names[i] + "Tick", menu.settingPannel);
        menu.Envo = Obj("Environment");

        var sound = Obj("SoundManager");
        sound.AddComponent<AudioSource>();
        // SoundManger.Awake takes the AudioSource on its own object, so the source is added first.
        menu.soundManager = sound.AddComponent<SoundManger>();
        menu.soundManager.mainMenuClip = new AudioClip { name = "MainMenuMusic" };
        menu.soundManager.btnClickClip = new AudioClip { name = "ButtonClick" };
        menu.soundManager.btnModeClickClip = new AudioClip { name = "ModeClick" };

        var selection = Obj("ObjectSelection");
        menu.selection = selection.AddComponent<ObjectSelection>();
        // ObjectSelection.Awake stores this camera's pose, so the camera must be assigned before
        // the selection root is activated.
        menu.selection.selectionCamera = Obj("SelectionCamera", selection, new Vector3(0, 2, -6)).transform;

        var iap = Obj("MyIAPManager");
        iap.AddComponent<MyIAPManager_GT>();
        // The canvas holding MainMenu goes last, after the sound, selection and IAP objects it
        // uses.
        Activate(sound, selection, iap, canvas);
        return menu;
    }

    /// <summary>
    /// A play scene: the hero with RopeThrowController in rope mode, a ground, a 10 high wall on
    /// the swing-anchor layer 23 ahead, and an enemy on layer 15 standing on the wall's roof.
    /// </summary>
    public static RopeThrowController Play()
    {
        SceneManager.loadedScene = "OpenWorld";
        var hero = Obj("Hero");
        hero.tag = "Player";
        hero.AddComponent<Animator>();
        hero.AddComponent<AudioSource>();
        hero.AddComponent<Rigidbody>();
        hero.AddComponent<HealthController>();
        hero.AddComponent<ThirdPersonUserControl>();
        var rope = hero.AddComponent<RopeThrowController>();
        // controllerType keeps its default, FlyWithRopeThrow: the rope mode.
        Set(rope, "lineRender", hero.AddComponent<LineRenderer>());
        Set(rope, "throwPoint", Obj("ThrowPoint", hero, new Vector3(0.3f, 1.5f, 0.3f)).transform);
        Set(rope, "wallDistaneChecker", Obj("WallChecker", hero, new Vector3(0, 1, 0)).transform);
        Set(rope, "leftRaycaster", Obj("LeftRaycaster", hero, new Vector3(-0.5f, 1, 0)).transform);
        Set(rope, "rightRaycaster", Obj("RightRaycaster", hero, new Vector3(0.5f, 1, 0)).transform);
        var cam = Obj("HeroCamera", hero, new Vector3(0, 1.5f, -3)).AddComponent<Camera>();
        Set(rope, "cam", cam);
        Set(rope, "lookAtPoint", Obj("LookAtPoint", hero, new Vector3(0, 1, 5)).transform);
        // The mask holds layers 0, 12, 15, 16 and 23 (value 8491009), so the ground (layer 0), the
        // wall (23) and the enemy (15) are all in it.
        Set(rope, "layer", (LayerMask)(1 << 0 | 1 << 12 | 1 << 15 | 1 << 16 | 1 << 23));
        Set(rope, "deltaTimeMultiplier", 20f);
        Set(rope, "speed", 10f);
        Set(rope, "RopeThrowSnd", new AudioClip { name = "RopeThrow" });
        var buttons = Obj("Buttons");
        foreach (var b in new[] { "RayCasterBtn", "jumpToGroundBtn", "areaMagicBtn", "laserMAgicBtn" })
            Set(rope, b, Obj(b, buttons).AddComponent<Button>());
        Set(rope, "Trails", new[] { Obj("RopeTrail", hero), Obj("FlyTrail", hero) });
        Set(rope, "hitParticle", Obj("HitParticle", hero, default, false));
        // Prefabs are kept out of play: their root is never activated, while their clones are.
        var prefabs = Obj("Prefabs");
        Set(rope, "hitgameObjprefab", Obj("HitMarker", prefabs));
        var effects = new GameObject[4];
        var spawnPoints = new Transform[4];
        string[] names = { "MagicBall", "MagicLaser", "AreaMagic1", "AreaMagic2" };
        for (int i = 0; i < 4; i++)
        {
            effects[i] = Obj(names[i], prefabs);
            // Spawn points stand 1 to 4 units ahead of the hero, each turned a further 30 degrees;
            // for i = 2 that is (0, 1.2, 3) at 60 degrees.
            spawnPoints[i] = Obj(names[i] + "Spawn", hero, new Vector3(0, 1.2f, 1 + i)).transform;
            spawnPoints[i].localRotation = Quaternion.Euler(0, 30 * i, 0);
        }
        Set(rope, "magicParticleEffects", effects);
        Set(rope, "particlesSpawnPoints", spawnPoints);

        var control = Obj("GameControl");
        control.AddComponent<GameControl>().controlMode = ControlMode.simple;
        var controller = Obj("GameController");
        controller.AddComponent<GameController>().camera = cam;

        // The ground's top is at y 0. The wall spans y 0 to 10 and z 19.5 to 40.5, and the enemy
        // spans y 10 to 12 at z 32, so its base rests on the wall's roof.
        var ground = Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200), 0);
        var wall = Box("Wall", new Vector3(0, 5, 30), new Vector3(10, 10, 21), 23);
        var enemy = Box("Enemy", new Vector3(0, 11, 32), new Vector3(1, 2, 1), 15);
        enemy.AddComponent<StatusInGame>();
        enemy.AddComponent<Rigidbody>();
        // The hero goes last, after GameControl and GameController have set their static manager
        // and Instance.
        Activate(control, controller, ground, wall, enemy, buttons, hero);
        return rope;
    }
}
