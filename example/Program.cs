// The host's part: builds the scene the scripts expect, wired as the inspector would, runs a few frames and prints what they show.
using System;
using System.Collections.Generic;
using System.Linq;
using orisox.com;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class ExampleScene
{
    /// <summary>Builds a part under an inactive scene root, then activates it, as a scene loads.</summary>
    public static T Build<T>(Func<Transform, T> part)
    {
        // The root starts inactive, so in this engine AddComponent under it runs no Awake or
        // OnEnable yet, and the part can fill every field first, as a loaded scene has them
        // already set.
        var scene = new GameObject("Scene");
        scene.SetActive(false);
        var built = part(scene.transform);
        // Activating the root syncs each component of the tree depth first, in the order the
        // objects were added: each component gets Awake then OnEnable before the next. The
        // AdsManager, which Main adds first, therefore wakes before the rest.
        scene.SetActive(true);
        return built;
    }

    /// <summary>
    /// The new object joins the engine's list of all objects at once, and under an inactive parent
    /// its component stays asleep until that parent is activated.
    /// </summary>
    public static T Add<T>(string name, Transform parent) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    public static SettingsManager Settings(Transform scene)
    {
        var settings = Add<SettingsManager>("Settings Panel", scene);
        settings.volumeSlider = Add<Image>("Volume Fill", settings.transform);
        settings.sensitivitySlider = Add<Image>("Sensitivity Fill", settings.transform);
        return settings;
    }

    public static WeaponManager Store(Transform scene)
    {
        var store = Add<WeaponManager>("Weapon Store", scene);
        store.weaponList = ScriptableObject.CreateInstance<WeaponList>();
        // The costs are 0, 400 and 900. Against the 500 cash that Main sets, CanPurchase (cash >=
        // cost) holds for the first two and fails for the third.
        store.weaponList.weapons = new List<WeaponInfo>
        {
            new WeaponInfo { weaponName = "Saw", weaponCost = 0, weaponDamage = 50f, bullets = 6, weaponSprite = new Sprite() },
            new WeaponInfo { weaponName = "Hunter", weaponCost = 400, weaponDamage = 120f, bullets = 5, weaponSprite = new Sprite() },
            new WeaponInfo { weaponName = "Eagle", weaponCost = 900, weaponDamage = 200f, bullets = 8, weaponSprite = new Sprite() },
        };
        // The content transform is parented under the store so that it is part of the scene. Main
        // and PrintStore read its children by index and the first Text under each.
        store.weaponContentTransform = new GameObject("Weapon Content").transform;
        store.weaponContentTransform.SetParent(store.transform);

        // The button prefab is an asset, kept outside the scene.
        var prefabs = new GameObject("Prefabs");
        // This root has no parent and is never activated, so the button's components never wake
        // here, and only copies made from it can.
        prefabs.SetActive(false);
        var button = Add<Button>("Store Button", prefabs.transform);
        button.image = button.gameObject.AddComponent<Image>();
        Add<Text>("Label", button.transform);
        store.storeButtonPrefab = button.gameObject;

        store.playButton = Add<Button>("Play", store.transform);
        store.buyButton = Add<Button>("Buy", store.transform);
        store.AdButton = Add<Button>("Get With Ad", store.transform);
        store.nameText = Add<Text>("Name", store.transform);
        store.costText = Add<Text>("Cost", store.transform);
        store.damageText = Add<Text>("Damage", store.transform);
        store.bulletText = Add<Text>("Bullets", store.transform);
        store.cashText = Add<Text>("Cash", store.transform);
        store.weaponImage = Add<Image>("Weapon Image", store.transform);
        // ErrorPanel is the transform of an object that carries an Animator. It is switched off
        // before the scene activates, so it does not wake with the rest.
        store.ErrorPanel = Add<Animator>("Error Panel", store.transform).transform;
        store.ErrorPanel.gameObject.SetActive(false);
        return store;
    }

    /// <summary>Two levels of two and three missions, each mission with a Stars object of three stars.</summary>
    public static StarsInitializer LevelMap(Transform scene)
    {
        var map = Add<StarsInitializer>("Level Map", scene);
        map.levelListObject = ScriptableObject.CreateInstance<LevelList>();
        foreach (var missions in new[] { 2, 3 })
        {
            var missionList = ScriptableObject.CreateInstance<MissionList>();
            missionList.missions.AddRange(Enumerable.Range(0, missions).Select(_ => new Mission()));
            // The name is taken from the count before Add, so the first pass gives "Level 1" and
            // the second "Level 2".
            map.levelListObject.levels.Add(new Level { levelNameText = "Level " + (map.levelListObject.levels.Count + 1), missionList = missionList });
        }
        // There are five Stars objects, one for each mission of the two levels (2 + 3).
        map.starsObject = Enumerable.Range(0, 5).Select(i => Add<Stars>("Mission " + i, map.transform)).ToArray();
        foreach (var stars in map.starsObject)
            for (int i = 0; i < 3; i++)
                new GameObject("Star").transform.SetParent(stars.transform);
        return map;
    }

    public static ExampleWheelController Wheel(Transform scene)
    {
        var wheel = Add<Rigidbody>("Wheel", scene).gameObject;
        var renderer = wheel.AddComponent<Renderer>();
        // The renderer gets a fresh material, and Main later reads its _MotionAmount float as the
        // wheel's printed motion.
        renderer.material = new Material();
        var controller = wheel.AddComponent<ExampleWheelController>();
        controller.acceleration = 40f;
        controller.motionVectorRenderer = renderer;
        return controller;
    }

    /// <summary>A prefab with one renderer on its second lightmap, and one lightmap loader set in the inspector.</summary>
    public static PrefabInstantiate Lightmapped(Transform scene)
    {
        var prefabs = new GameObject("Prefabs");
        // This root is kept inactive and outside the scene, like the store's button prefab.
        prefabs.SetActive(false);
        var save = Add<LightmapSave>("Lightmapped Prefab", prefabs.transform);
        save.Lightmaps = new[] { new Texture2D(), new Texture2D() };
        save.Renderers = new[] { Add<Renderer>("Mesh", save.transform) };
        save.LightmapIndexes = new[] { 1 };
        // In Unity's lightmapScaleOffset order this is a scale of 0.5 on x and y, an x offset of 0
        // and a y offset of 0.5.
        save.ScaleOffsets = new[] { new Vector4(0.5f, 0.5f, 0f, 0.5f) };

        var spawner = Add<PrefabInstantiate>("Prefab Spawner", scene);
        spawner.GoToInstantiate = save.gameObject;
        var loader = Add<LightmapSave>("Terrain Lightmaps", scene);
        loader.Lightmaps = new[] { new Texture2D() };
        // The loader sits in the active scene with one lightmap of its own. Main prints the total
        // lightmap count only after 31 frames have run.
        spawner.Loaders = new List<LightmapSave> { loader };
        return spawner;
    }

    /// <summary>The ads manager in test mode with both networks, as the first object of the scene.</summary>
    public static AdsManager Ads(Transform scene)
    {
        var ads = Add<AdsManager>("AdsManager", scene);
        ads.ClsAdmob = new ClassAdmob { IsTest = true };
        ads.ClsUnity = new ClassUnity { IsTest = true, AppId = "" };
        ads.IncludedAdNetworks = new List<AdNetworks> { AdNetworks.Admob, AdNetworks.Unity };
        return ads;
    }

    /// <summary>
    /// With no networks given, the handler's list is empty, as it is for the banner and splash
    /// buttons that Main makes.
    /// </summary>
    public static AdHandler AdButton(Transform scene, AdTypes type, params AdNetworks[] networks)
    {
        var handler = Add<AdHandler>(type + " Ad Button", scene);
        handler.AdType = type;
        handler.IncludedAdNetworks = networks.ToList();
        // Both events are fresh, so Main can attach persistent listeners to them as the inspector
        // would.
        handler.EventFunctions = new UnityEvent();
        handler.RewardEventCallbackFunctions = new UnityEvent();
        return handler;
    }
}

public static class Program
{
    public static void Main()
    {
        // These locals are filled inside the Build lambda, which can return only one value, and
        // are read after the scene is active.
        WeaponManager store = null;
        SettingsManager settings = null;
        StarsInitializer map = null;
        ExampleWheelController wheel = null;
        Water water = null;
        SkyboxRotator skybox = null;
        OpenLinks links = null;
        var handlers = new List<AdHandler>();
        ExampleScene.Build(scene =>
        {
            ExampleScene.Ads(scene);
            settings = ExampleScene.Settings(scene);
            store = ExampleScene.Store(scene);
            map = ExampleScene.LevelMap(scene);
            ExampleScene.Add<StarsManager>("Stars Manager", scene);
            links = ExampleScene.Add<OpenLinks>("Links", scene);
            skybox = ExampleScene.Add<SkyboxRotator>("Skybox", scene);
            skybox.y = 0.5f;
            water = ExampleScene.Add<Water>("Water", scene);
            water.waterMaterial = new Material();
            wheel = ExampleScene.Wheel(scene);
            ExampleScene.Lightmapped(scene);
            var reward = ExampleScene.AdButton(scene, AdTypes.Rewarded);
            // This is a persistent listener, as set in the inspector: whenever the rewarded
            // handler invokes this event, store.Get1000 runs.
            UnityEventTools.AddPersistentListener(reward.RewardEventCallbackFunctions, store.Get1000);
            // The handlers are clicked later in this order: banner, interstitial on Unity only,
            // rewarded, then splash. The splash is last because the final check looks at the store
            // after it.
            handlers.Add(ExampleScene.AdButton(scene, AdTypes.Banner));
            handlers.Add(ExampleScene.AdButton(scene, AdTypes.Interstitial, AdNetworks.Unity));
            handlers.Add(reward);
            handlers.Add(ExampleScene.AdButton(scene, AdTypes.InterstitialSplash));
            return scene;
        });
        // The cash is set after Build, so after every Awake has run, and before the first Step
        // runs any Start.
        SaveManager.Instance.state.cash = 500;
        // One frame of 1/64 s runs: Start runs once on every enabled behaviour, then Update, then
        // any due invokes and coroutines.
        Engine.Step();

        Console.WriteLine($"Settings: volume {settings.volumeSlider.fillAmount}, sensitivity {settings.sensitivitySlider.fillAmount}");
        settings.DecreaseVolume();
        settings.IncreaseSensitivity();
        Console.WriteLine($"Settings after a press each: volume {settings.volumeSlider.fillAmount}, sensitivity {settings.sensitivitySlider.fillAmount}");
        PrintStore(store);
        // The third button's onClick is invoked directly, as a click would, before BuyWeapon. The
        // second button is invoked in the same way before the ad call.
        store.weaponContentTransform.GetChild(2).GetComponent<Button>().onClick.Invoke();
        store.BuyWeapon();
        store.ShowErrorDialog(false);
        store.weaponContentTransform.GetChild(1).GetComponent<Button>().onClick.Invoke();
        store.AdGetGan();
        PrintStore(store);

        // For each of the five Stars objects this counts how many of its three Star children are
        // active, so each count is 0 to 3.
        Console.WriteLine("Stars lit: " + string.Join(" ", map.starsObject.Select(s => Enumerable.Range(0, 3).Count(i => s.transform.GetChild(i).gameObject.activeSelf))));
        StarsManager.Instance.SetBullets(10);
        StarsManager.Instance.UpdateBullets(12);
        StarsManager.Instance.UpdateHealth(80f);
        map.CurrentMission(1, 2);
        StarsManager.Instance.StarsAchieved(SaveManager.Instance.state.currentStarsMission);
        Console.WriteLine("Stars saved: " + string.Join(" ", SaveManager.Instance.state.starsArray));

        links.RateUs();
        links.OpenMoreGames();
        links.PrivacyPolicy();

        // The key stays held for every later frame, since nothing releases it.
        Input.SetKey(KeyCode.UpArrow, true);
        // Thirty frames at 1/64 s each add 30/64, about 0.47 s, of game time when timeScale is 1.
        Engine.Step(30);
        Console.WriteLine($"Skybox at {skybox.transform.localEulerAngles.y:0.##} degrees, water offset {water.waterMaterial.mainTextureOffset.x:0.##}, " +
            $"wheel motion {wheel.motionVectorRenderer.material.GetFloat(Shader.PropertyToID("_MotionAmount")):0.###}");
        Console.WriteLine($"Lightmaps loaded: {LightmapSettings.lightmaps.Length}");

        foreach (var handler in handlers)
        {
            // The handler gets a default PointerEventData whose fields are not set.
            handler.OnPointerClick(new PointerEventData());
            // Three frames after each click let any Invoke due within 3/64 s, and up to three
            // steps of each coroutine, run before the next handler is clicked.
            Engine.Step(3);
        }
        Console.WriteLine("Cash after the rewarded ad: " + SaveManager.Instance.state.cash);
        // Under Unity's null rule a destroyed store compares equal to null, so this prints False
        // if the splash flow destroyed it.
        Console.WriteLine("Store still loaded after the splash ad: " + (store != null));
    }

    static void PrintStore(WeaponManager store)
    {
        // This joins the text of the first Text found under each content child, in child order.
        Console.WriteLine($"Store: cash {store.cashText.text}; {store.nameText.text}, damage {store.damageText.text}, cost {store.costText.text}, bullets {store.bulletText.text}; buttons: " +
            string.Join(", ", Enumerable.Range(0, store.weaponContentTransform.childCount).Select(i => store.weaponContentTransform.GetChild(i).GetComponentInChildren<Text>().text)));
    }
}
