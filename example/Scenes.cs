/*
 * Builds in code the assets, prefabs and scenes the scripts expect. Start makes a fresh, inactive,
 * kept Assets root holding every prefab, along with one MainVar holding three tank definitions. It
 * then hands SceneManager a builder that lays out the Menu or Game hierarchy by name, and loads
 * the first scene. Scripts are wired by setting their fields directly, so each reference they need
 * exists before their first frame. Objects and Find let the host walk the active scene depth first
 * and pick objects out by name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds what the Unity editor would hold: the assets, the prefabs and the Menu and Game scenes.
/// Art and sound are blank placeholders with a name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Root of every prefab. Being inactive, it keeps all its children out of activeInHierarchy, so
    /// their scripts never run there. A copy made by Instantiate has no parent and so is active.
    /// </summary>
    public static GameObject Assets;
    public static MainVar MainVar;
    public static GameObject Monster, TraceMark;

    // Makes the assets anew, hooks scene loading and loads the first scene.
    public static void Start(string scene)
    {
        // Calling Start again queues the old Assets for removal at the end of the next frame, then
        // builds a new set, so prefabs of an earlier run aren't reused.
        if (Assets)
        {
            Object.Destroy(Assets);
        }
        Assets = new GameObject("Assets");
        Assets.SetActive(false);
        Object.DontDestroyOnLoad(Assets);

        // A single instance, handed to every script given MainVar below, so they all read and
        // write the same values.
        MainVar = ScriptableObject.CreateInstance<MainVar>();
        MainVar.MonsterMax = 20;
        MainVar.TankList = new TankScriptable[3];
        for (int i = 0; i < 3; i++)
        {
            TankScriptable tank = ScriptableObject.CreateInstance<TankScriptable>();
            tank.name = "Tank" + i;
            tank.TankBaseAnim = new RuntimeAnimatorController { name = "TankBase" + i };
            tank.TankGunAnim = new RuntimeAnimatorController { name = "TankGun" + i };
            // Each of Tank0 to Tank2 gets its own bullet prefab, Bullet0 to Bullet2, tagged
            // Bullet.
            tank.Bullet = Prefab("Bullet" + i, "Bullet");
            tank.Bullet.AddComponent<Rigidbody2D>();
            tank.Bullet.AddComponent<Collider2D>();
            tank.Bullet.AddComponent<BulletScript>();
            MainVar.TankList[i] = tank;
        }

        TraceMark = Prefab("TraceMark", "Untagged");
        TraceMark.AddComponent<LifeTime>().Life = 0.5f;

        GameObject blood = Prefab("Blood", "Untagged");
        blood.AddComponent<AudioSource>();
        blood.AddComponent<LifeTime>();

        var pickups = new List<GameObject>();
        // One pickup prefab per Bonus.Type value, named after that value. Its trigger collider
        // makes the host's hit command send OnTriggerEnter2D.
        foreach (Bonus.Type type in System.Enum.GetValues(typeof(Bonus.Type)))
        {
            GameObject pickup = Prefab(type.ToString(), "Untagged");
            pickup.AddComponent<Collider2D>().isTrigger = true;
            pickup.AddComponent<Bonus>().BonusType = type;
            pickups.Add(pickup);
        }

        Monster = Prefab("Monster", "Enemy");
        Monster.AddComponent<Collider2D>();
        Monster.AddComponent<AudioSource>();
        BasicChase chase = Monster.AddComponent<BasicChase>();
        // Instantiate remaps references that point inside the copied tree. So a cloned monster's
        // rb names its own body, while Blood and Bonus still name the prefabs under Assets.
        chase.rb = Monster.AddComponent<Rigidbody2D>();
        chase.life = 3;
        chase.ChanceLoot = 20;
        chase.Blood = blood;
        chase.Bonus = pickups.ToArray();
        chase.soundList = new[] { new AudioClip { name = "Growl" }, new AudioClip { name = "Roar" } };

        // Any other scene name builds nothing.
        SceneManager.SceneBuilder = name =>
        {
            if (name == "Menu") Menu();
            else if (name == "Game") Game();
        };
        SceneManager.LoadScene(scene);
    }

    static void Menu()
    {
        GameObject canvas = UI("Canvas", null);
        SetCoinsText coins = canvas.AddComponent<SetCoinsText>();
        coins.MainVar = MainVar;
        coins.CoinText = Label("Coins", canvas, "0");
        SetScoreText best = canvas.AddComponent<SetScoreText>();
        best.MainVar = MainVar;
        best.ScoreText = Label("BestScore", canvas, "0");
        // WaveUpdate gets no fields set; only its object ties it to this label.
        Label("BestWave", canvas, "0").gameObject.AddComponent<WaveUpdate>();

        GameObject panel = UI("ShopPanel", canvas);
        panel.AddComponent<Animator>();
        ShopScript shop = panel.AddComponent<ShopScript>();
        shop.TankUIList = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject entry = UI("Tank" + i, panel);
            entry.AddComponent<Image>();
            // Each shop entry starts with its Unlocked child hidden and its Locked child shown.
            UI("Unlocked", entry).SetActive(false);
            UI("Locked", entry);
            Lock tank = entry.AddComponent<Lock>();
            tank.NameTank = "Tank" + i;
            tank.Id = i;
            // Prices are 0, 200 and 500 for Tank0 to Tank2, and only Tank0 starts unlocked.
            tank.Price = new[] { 0, 200, 500 }[i];
            tank.Unlock = i == 0;
            tank.MainVar = MainVar;
            tank.PriceText = Label("Price", entry, "");
            tank.GunAnimator = UI("Gun", entry).AddComponent<Animator>();
            shop.TankUIList[i] = entry;
        }
        panel.SetActive(false);

        // Reset starts inactive, so its script isn't started. Once it is switched on, OnEnable and
        // Start come at the next frame or hit.
        new GameObject("Reset").AddComponent<ResetScript>().gameObject.SetActive(false);
    }

    static void Game()
    {
        // Tagged MainCamera so Camera.main finds it. Its Rigidbody2D makes each frame move it,
        // together with everything below it, by its velocity.
        GameObject cam = Obj("Main Camera", null, "MainCamera");
        cam.AddComponent<Camera>().orthographicSize = 10;
        cam.AddComponent<Rigidbody2D>();
        Controls controls = cam.AddComponent<Controls>();
        controls.MainVar = MainVar;

        GameObject shield = Obj("Shield", cam, "Untagged");
        shield.AddComponent<Collider2D>().isTrigger = true;
        shield.AddComponent<Protector>();
        shield.AddComponent<LifeTime>().Kill = false;
        shield.SetActive(false);

        // The tank and gun hang under ShakerCam, which hangs under the camera, so they follow the
        // camera's movement.
        GameObject shaker = Obj("ShakerCam", cam, "Untagged");
        shaker.AddComponent<ShakeBehavior>();
        GameObject tank = Obj("Tank", shaker, "Player");
        tank.AddComponent<Collider2D>();
        tank.AddComponent<Animator>();
        GameObject gun = Obj("Gun", shaker, "Untagged");
        gun.AddComponent<Animator>();
        gun.AddComponent<AudioSource>();
        gun.AddComponent<Shoot>();
        // The bullet point sits 1.5 units along the gun's own up, so it turns with the gun.
        Obj("BulletDefaultPos", gun, "Untagged").transform.localPosition = new Vector3(0, 1.5f, 0);
        controls.BaseTank = tank;
        controls.Gun = gun;
        Trace trace = tank.AddComponent<Trace>();
        trace.TraceObject = TraceMark;
        trace.BaseTank = tank;
        trace.Gun = gun;

        Spawner spawner = Obj("Spawner", null, "Untagged").AddComponent<Spawner>();
        spawner.Monster = Monster;
        Obj("Wall", null, "Wall").AddComponent<Collider2D>();

        GameObject canvas = UI("Canvas", null);
        // Move covers the left half of the screen from x 0, and Aim covers the right half from x
        // 960.
        controls.Move = Stick<FloatingJoystick>("Joystick Move", canvas, 0);
        controls.Aim = Stick<DynamicJoystick>("Joystick Aim", canvas, 960);
        Label("Score", canvas, "0").gameObject.AddComponent<GetScore>();
        LifeManipulator life = tank.AddComponent<LifeManipulator>();
        life.MaxLife = 5;
        life.MainVar = MainVar;
        life.LifeBar = UI("Slider", canvas).AddComponent<Slider>();
        spawner.WaveTextObject = Label("Wave", canvas, "1");
        spawner.WaveTextObject.gameObject.AddComponent<Animator>().enabled = false;
        spawner.WaveTextObject.gameObject.AddComponent<AnimEvent>();

        controls.AutoShootUI = Switch("AutoShoot", canvas, true);
        // The listener is added after the toggle was set on, so building the UI doesn't call it.
        // After that, each change calls AutoShootToggle whatever the new value.
        controls.AutoShootUI.onValueChanged.AddListener(on => controls.AutoShootToggle());
        controls.LaserUI = Switch("Laser", canvas, false);
        controls.Music = Switch("Music", canvas, true);
        controls.Sound = Switch("Sound", canvas, true);

        life.GameOver = UI("GameOver", canvas);
        life.FinalScore = Label("FinalScore", life.GameOver, "0");
        life.TimeSurvived = Label("TimeSurvived", life.GameOver, "");
        life.ZombieKilled = Label("ZombieKilled", life.GameOver, "0");
        life.ReviveButton = UI("Revive", life.GameOver);
        life.GameOver.SetActive(false);

        life.Upgrade = UI("Upgrade", canvas);
        life.Upgrade.AddComponent<Animator>();
        life.Upgrade.AddComponent<AnimEvent>();
        // One card per BonusSelection value, named as the value followed by Card, inside an
        // Upgrade panel that starts hidden.
        foreach (UpgradeIngame.BonusSelection boost in System.Enum.GetValues(typeof(UpgradeIngame.BonusSelection)))
        {
            GameObject card = UI(boost + "Card", life.Upgrade);
            UpgradeIngame upgrade = card.AddComponent<UpgradeIngame>();
            upgrade.Boost = boost;
            upgrade.MainName = Label("MainName", card, "");
            upgrade.Desc = Label("Desc", card, "");
        }
        life.Upgrade.SetActive(false);

        UI("PauseMenu", canvas).AddComponent<PauseMenuScript>().gameObject.SetActive(false);
        GameObject flash = UI("BombFlash", canvas);
        flash.AddComponent<Animator>();
        flash.AddComponent<AnimEvent>();
        flash.SetActive(false);
    }

    static GameObject Prefab(string name, string tag)
    {
        return Obj(name, Assets, tag);
    }

    static GameObject Obj(string name, GameObject parent, string tag, bool ui = false)
    {
        // With ui set, a RectTransform replaces the plain Transform before the parent is set.
        var g = new GameObject(name) { tag = tag };
        if (ui)
        {
            g.AddComponent<RectTransform>();
        }
        if (parent)
        {
            // The parent setter keeps the world position, so the new object stays at the world
            // origin. Positions set after this are local to the parent.
            g.transform.parent = parent.transform;
        }
        return g;
    }

    // UI objects sit at screen points; the Canvas is at the screen's corner.
    static GameObject UI(string name, GameObject parent)
    {
        return Obj(name, parent, "Untagged", true);
    }

    static Text Label(string name, GameObject parent, string text)
    {
        Text label = UI(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Toggle Switch(string name, GameObject parent, bool on)
    {
        Toggle toggle = UI(name, parent).AddComponent<Toggle>();
        toggle.isOn = on;
        return toggle;
    }

    // A stick's own rect is half the 1920 x 1080 screen, from x; its background is 200 pixels across.
    public static T Stick<T>(string name, GameObject parent, float x) where T : Joystick, new()
    {
        GameObject stick = UI(name, parent);
        var rect = (RectTransform)stick.transform;
        rect.anchoredPosition = new Vector2(x, 0);
        rect.sizeDelta = new Vector2(960, 1080);
        T joystick = stick.AddComponent<T>();
        joystick.background = (RectTransform)UI("Background", stick).transform;
        joystick.background.anchoredPosition = new Vector2(200, 200);
        joystick.background.sizeDelta = new Vector2(200, 200);
        // The handle is a child of the background, so the handle offsets Joystick sets are
        // measured from the background.
        joystick.handle = (RectTransform)UI("Handle", joystick.background.gameObject).transform;
        return joystick;
    }

    // The scene's objects, inactive ones too, parents before children.
    public static IEnumerable<GameObject> Objects()
    {
        return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(Tree);
    }

    static IEnumerable<GameObject> Tree(GameObject g)
    {
        // Pre-order walk: each object comes before its children, and children come in index order.
        return new[] { g }.Concat(Enumerable.Range(0, g.transform.childCount).SelectMany(i => Tree(g.transform.GetChild(i).gameObject)));
    }

    public static GameObject Find(string name)
    {
        // Takes the first match in that order, inactive objects included. Each shop entry has a
        // Price label, so Find("Price") gives Tank0's. Clones carry the (Clone) suffix.
        return Objects().FirstOrDefault(g => g.name == name);
    }
}
