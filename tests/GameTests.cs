/*
 * Builds example scenes for the settings bars, the weapon store, the level map and its star
 * ratings, and some scene effects, steps the engine, and checks the UI, the live save state and
 * the state returned by Reloaded. Test inputs are written into SaveManager.Instance.state before
 * ExampleScene.Build and the first Engine.Step, so the scripts read them when they start. Store
 * buttons are driven by invoking their onClick events, and map and store objects are reached
 * through their transform children, so the child order is part of what is tested.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : SceneTest
{
    /// <summary>
    /// Writes the save before building, so the bars must show the saved values after the first
    /// frame.
    /// </summary>
    static SettingsManager OpenSettings(float volume, float sensitivity)
    {
        SaveManager.Instance.state.volume = volume;
        SaveManager.Instance.state.weaponSensitivity = sensitivity;
        var settings = ExampleScene.Build(ExampleScene.Settings);
        Engine.Step();
        return settings;
    }

    [Fact]
    public void BarsShowTheSaveAndButtonsMoveAndSaveThem()
    {
        var settings = OpenSettings(0.5f, 0.3f);
        Assert.Equal(0.5f, settings.volumeSlider.fillAmount);
        Assert.Equal(0.3f, settings.sensitivitySlider.fillAmount);

        // Each press moves a bar by 0.1: volume goes from 0.5 to 0.6 and sensitivity from 0.3 to
        // 0.2. Four decimals are compared because of float rounding, and the values must also
        // reach the reloaded save.
        settings.IncreaseVolume();
        settings.DecreaseSensitivity();
        Assert.Equal(0.6f, settings.volumeSlider.fillAmount, 4);
        Assert.Equal(0.2f, settings.sensitivitySlider.fillAmount, 4);
        var saved = Reloaded();
        Assert.Equal(0.6f, saved.volume, 4);
        Assert.Equal(0.2f, saved.weaponSensitivity, 4);
    }

    [Fact]
    public void BarsStayWithinTheirBounds()
    {
        // Volume 0.95 + 0.1 is held at 1. Sensitivity 0.25 - 0.1 = 0.15 is raised to 0.2, and a
        // second press leaves it at 0.2, which is therefore its floor and is expected exactly.
        var settings = OpenSettings(0.95f, 0.25f);
        settings.IncreaseVolume();
        settings.DecreaseSensitivity();
        settings.DecreaseSensitivity();
        Assert.Equal(1f, SaveManager.Instance.state.volume);
        Assert.Equal(0.2f, SaveManager.Instance.state.weaponSensitivity);
        // Twelve presses are more than needed: ten take volume from 1 to 0 and eight take
        // sensitivity from 0.2 to 1, so both ends must hold.
        for (int i = 0; i < 12; i++)
        {
            settings.DecreaseVolume();
            settings.IncreaseSensitivity();
        }
        Assert.Equal(0f, settings.volumeSlider.fillAmount);
        Assert.Equal(1f, settings.sensitivitySlider.fillAmount);
    }
}

public class StoreTests : SceneTest
{
    /// <summary>
    /// Reads the text of the weapon button at child index i, which is also the weapon number.
    /// </summary>
    static string Label(WeaponManager store, int i) => store.weaponContentTransform.GetChild(i).GetComponentInChildren<Text>().text;
    /// <summary>
    /// Invokes the button's onClick directly, the same path a click on weapon i takes.
    /// </summary>
    static void Click(WeaponManager store, int i) => store.weaponContentTransform.GetChild(i).GetComponent<Button>().onClick.Invoke();

    WeaponManager OpenStore(int cash, params int[] owned)
    {
        SaveManager.Instance.state.cash = cash;
        foreach (var weapon in owned)
            SaveManager.Instance.UnlockPrimaryWeapon(weapon);
        var store = ExampleScene.Build(ExampleScene.Store);
        Engine.Step();
        return store;
    }

    [Fact]
    public void OpensWithWeaponZeroOwnedAndCurrent()
    {
        // Only weapon 2 is unlocked, yet weapon 0 must be owned and current after opening. The
        // current button shows a status label, weapon 1 the locked label, and the owned weapon 2
        // its name, while the details show weapon 0's name, damage, cost and bullets.
        var store = OpenStore(350, 2);
        Assert.True(SaveManager.Instance.IsPrimaryWeaponOwned(0));
        Assert.Equal(0, Reloaded().currentPrimaryWeapon);
        Assert.Equal("350", store.cashText.text);
        Assert.Equal(new[] { "Saw", "50", "0", "6" }, new[] { store.nameText.text, store.damageText.text, store.costText.text, store.bulletText.text });
        Assert.Equal(3, store.weaponContentTransform.childCount);
        Assert.Equal(new[] { "当前", "未解锁", "Eagle" }, Enumerable.Range(0, 3).Select(i => Label(store, i)));
    }

    [Fact]
    public void WithIconsTheButtonsShowTheirStatusIcon()
    {
        SaveManager.Instance.UnlockPrimaryWeapon(2);
        var store = ExampleScene.Build(scene =>
        {
            var built = ExampleScene.Store(scene);
            // The icons are set before the first frame, so the buttons are built with them.
            built.weaponList.weaponCurrentIcon = new Sprite();
            built.weaponList.weaponUnlockedIcon = new Sprite();
            built.weaponList.weaponLockedIcon = new Sprite();
            return built;
        });
        Engine.Step();
        var list = store.weaponList;
        var icons = Enumerable.Range(0, 3).Select(i => store.weaponContentTransform.GetChild(i).GetComponent<Image>().sprite).ToArray();
        Assert.Equal(new[] { list.weaponCurrentIcon, list.weaponLockedIcon, list.weaponUnlockedIcon }, icons);
        Assert.Equal(new[] { "当前", "未解锁", "Eagle" }, Enumerable.Range(0, 3).Select(i => Label(store, i)));
        // Choosing the owned weapon 2 moves the current icon to it and gives weapon 0 the unlocked
        // icon.
        Click(store, 2);
        Assert.Same(list.weaponCurrentIcon, store.weaponContentTransform.GetChild(2).GetComponent<Image>().sprite);
        Assert.Same(list.weaponUnlockedIcon, store.weaponContentTransform.GetChild(0).GetComponent<Image>().sprite);
    }

    [Fact]
    public void AMissingButtonLogsTheErrorAndBuildsNoButtons()
    {
        var store = ExampleScene.Build(scene =>
        {
            var built = ExampleScene.Store(scene);
            // Without the play button the store logs the error and builds no weapon buttons at
            // all.
            built.playButton = null;
            return built;
        });
        Engine.Step();
        Assert.Contains("Error: Play Button is missing", Output.ToString());
        Assert.Equal(0, store.weaponContentTransform.childCount);
    }

    [Fact]
    public void SelectingAnOwnedWeaponMakesItCurrent()
    {
        var store = OpenStore(0, 2);
        Click(store, 2);
        // Once weapon 2 is chosen, its label becomes the current label with a trailing '!', unlike
        // the label on opening, and weapon 0 shows its name. The choice is saved.
        Assert.Equal(new[] { "Saw", "未解锁", "当前!" }, Enumerable.Range(0, 3).Select(i => Label(store, i)));
        Assert.Equal("Eagle", store.nameText.text);
        Assert.True(store.playButton.gameObject.activeSelf);
        Assert.False(store.buyButton.gameObject.activeSelf);
        Assert.Equal(2, Reloaded().currentPrimaryWeapon);
    }

    [Fact]
    public void SelectingAnUnownedWeaponOffersToBuyIt()
    {
        var store = OpenStore(0);
        // Weapon 1 offers the ad button rather than buy, and weapon 2 offers buy without the ad.
        // Neither changes the current weapon, because neither is owned.
        Click(store, 1);
        Assert.Equal("Hunter", store.nameText.text);
        Assert.False(store.playButton.gameObject.activeSelf);
        Assert.False(store.buyButton.gameObject.activeSelf);
        Assert.True(store.AdButton.gameObject.activeSelf);
        Click(store, 2);
        Assert.Equal("Eagle", store.nameText.text);
        Assert.True(store.buyButton.gameObject.activeSelf);
        Assert.False(store.AdButton.gameObject.activeSelf);
        Assert.Equal(new[] { "当前", "未解锁", "未解锁" }, Enumerable.Range(0, 3).Select(i => Label(store, i)));
        Assert.Equal(0, SaveManager.Instance.state.currentPrimaryWeapon);
    }

    [Fact]
    public void BuyingWithEnoughCashUnlocksTheWeapon()
    {
        var store = OpenStore(1000);
        Click(store, 2);
        // With 1000 cash, buying weapon 2 leaves 100, so it costs 900. It then becomes owned and
        // current and is saved.
        store.BuyWeapon();
        var saved = Reloaded();
        Assert.Equal(100, saved.cash);
        Assert.Equal(2, saved.currentPrimaryWeapon);
        Assert.True(SaveManager.Instance.IsPrimaryWeaponOwned(2));
        Assert.Equal("100", store.cashText.text);
        Assert.Equal(new[] { "Saw", "未解锁", "当前!" }, Enumerable.Range(0, 3).Select(i => Label(store, i)));
        Assert.True(store.playButton.gameObject.activeSelf);
    }

    [Fact]
    public void BuyingWithoutEnoughCashOpensTheErrorDialog()
    {
        // At 899, one short of the price, buying opens the error panel and sets the animator's
        // IsOpen, and the weapon stays locked. ShowErrorDialog(false) reverses both.
        var store = OpenStore(899);
        Click(store, 2);
        store.BuyWeapon();
        var animator = store.ErrorPanel.GetComponent<Animator>();
        Assert.True(store.ErrorPanel.gameObject.activeSelf);
        Assert.True(animator.GetBool("IsOpen"));
        Assert.False(SaveManager.Instance.IsPrimaryWeaponOwned(2));
        store.ShowErrorDialog(false);
        Assert.False(store.ErrorPanel.gameObject.activeSelf);
        Assert.False(animator.GetBool("IsOpen"));
    }

    [Fact]
    public void AdGetGanUnlocksWeaponOneAndGet1000AddsCash()
    {
        var store = OpenStore(100);
        // AdGetGan is expected to add 1200 and spend 400 on weapon 1, leaving 900, and to make
        // weapon 1 owned and current.
        store.AdGetGan();
        var saved = Reloaded();
        Assert.Equal(100 + 1200 - 400, saved.cash);
        Assert.Equal(1, saved.currentPrimaryWeapon);
        Assert.True(SaveManager.Instance.IsPrimaryWeaponOwned(1));
        Assert.Equal(new[] { "Saw", "当前!", "未解锁" }, Enumerable.Range(0, 3).Select(i => Label(store, i)));

        store.Get1000();
        Assert.Equal(1900, Reloaded().cash);
        Assert.Equal("1900", store.cashText.text);
        Assert.Contains("Java: android.widget.Toast.makeText(com.unity3d.player.UnityPlayer.currentActivity, 1000, 0)", Output.ToString());
    }
}

public class LevelMapTests : SceneTest
{
    /// <summary>
    /// Counts the active children of one stars object, which is how many stars it shows.
    /// </summary>
    static int Lit(Stars stars) => Enumerable.Range(0, stars.transform.childCount).Count(i => stars.transform.GetChild(i).gameObject.activeSelf);

    [Fact]
    public void StarsShowTheSavedRatingsOfAllMissions()
    {
        // The three saved ratings are padded with zeros to five slots, one per mission, and each
        // stars object lights as many children as its slot holds.
        SaveManager.Instance.state.starsArray = new[] { 3, 1, 2 };
        SaveManager.Instance.Save();
        var map = ExampleScene.Build(ExampleScene.LevelMap);
        Engine.Step();
        Assert.Equal(new[] { 3, 1, 2, 0, 0 }, Reloaded().starsArray);
        Assert.Equal(new[] { 3, 1, 2, 0, 0 }, map.starsObject.Select(Lit));
    }

    [Fact]
    public void ANewSaveGetsOneSlotPerMissionAndALongerOneIsCut()
    {
        // A fresh save ends up with five zero slots after the first frame.
        ExampleScene.Build(ExampleScene.LevelMap);
        Engine.Step();
        Assert.Equal(new int[5], SaveManager.Instance.state.starsArray);

        Engine.Reset();
        // A six-slot save is cut to the first five.
        SaveManager.Instance.state.starsArray = new[] { 1, 2, 3, 3, 2, 1 };
        ExampleScene.Build(ExampleScene.LevelMap);
        Engine.Step();
        Assert.Equal(new[] { 1, 2, 3, 3, 2 }, Reloaded().starsArray);
    }

    [Fact]
    public void AMissingLevelListOrTooFewStarsObjectsLogsTheError()
    {
        var map = ExampleScene.Build(ExampleScene.LevelMap);
        // The reference is cleared after the build but before the first frame, so the check that
        // logs the error runs on that frame.
        map.levelListObject = null;
        Engine.Step();
        Assert.Contains("Error: LevelListObject is missing in inspector!", Output.ToString());

        Engine.Reset();
        map = ExampleScene.Build(ExampleScene.LevelMap);
        // Four stars objects for five slots log the error and light none, even for the first
        // mission. The Generate Array context item restores five.
        map.starsObject = map.starsObject.Take(4).ToArray();
        Engine.Step();
        Assert.Contains("Error: Stars Object length is less then starsArray", Output.ToString());
        Assert.Equal(0, Lit(map.starsObject[0]));

        ContextMenu(map, "Generate Array");
        Assert.Equal(5, map.starsObject.Length);
    }

    [Fact]
    public void CurrentMissionSavesTheFlattenedIndex()
    {
        var map = ExampleScene.Build(ExampleScene.LevelMap);
        // The value is checked through Reloaded, so each call must save it, not only change the
        // live state.
        map.CurrentMission(1, 2);
        Assert.Equal(4, Reloaded().currentStarsMission);
        map.CurrentMission(0, 1);
        Assert.Equal(1, Reloaded().currentStarsMission);
    }

    [Fact]
    public void StarsManagerSavesTheMissionsStars()
    {
        ExampleScene.Build(ExampleScene.LevelMap);
        var stars = ExampleScene.Build(scene => ExampleScene.Add<StarsManager>("Stars Manager", scene));
        Engine.Step();
        // The two calls of 8 and 50 health are expected to give two stars, stored in slot 3 of the
        // five because 3 is the mission passed to StarsAchieved.
        stars.SetBullets(10);
        stars.UpdateBullets(8);
        stars.UpdateBullets(8);
        stars.UpdateHealth(50f);
        StarsManager.Instance.StarsAchieved(3);
        Assert.Equal(new[] { 0, 0, 0, 2, 0 }, Reloaded().starsArray);
    }

    [Theory]
    [InlineData(15, 60f, 3)]
    [InlineData(15, 31f, 3)]
    [InlineData(40, 60f, 3)]
    [InlineData(16, 59f, 2)]
    [InlineData(19, 30f, 2)]
    [InlineData(18, 29f, 2)]
    [InlineData(19, 29f, 1)]
    public void StarsFollowTheBulletAndHealthRules(int usedBullets, float health, int expected)
    {
        SaveManager.Instance.state.starsArray = new int[1];
        var stars = ExampleScene.Build(scene => ExampleScene.Add<StarsManager>("Stars Manager", scene));
        Engine.Step();
        stars.SetBullets(10);
        stars.UpdateBullets(usedBullets);
        stars.UpdateHealth(health);
        stars.StarsAchieved(0);
        Assert.Equal(expected, SaveManager.Instance.state.starsArray[0]);
    }
}

public class SceneEffectTests : SceneTest
{
    [Fact]
    public void LinksOpenTheirAddresses()
    {
        var links = ExampleScene.Build(scene => ExampleScene.Add<OpenLinks>("Links", scene));
        links.RateUs();
        links.OpenMoreGames();
        links.PrivacyPolicy();
        // The three links must be the only lines printed, and in call order.
        Assert.Equal(new[] { ProductInfo.LinkRateUs, ProductInfo.LinkMoreGames, ProductInfo.LinkPrivacyPolicy }.Select(l => "OpenURL " + l),
            Output.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries));
        Assert.Contains(ProductInfo.PackageName, ProductInfo.LinkRateUs);
    }

    [Fact]
    public void SkyboxTurnsWhileEnabled()
    {
        var skybox = ExampleScene.Build(scene => ExampleScene.Add<SkyboxRotator>("Skybox", scene));
        // After 64 frames the turn must lie between 66 and 68 degrees. Once the script is
        // disabled, further frames leave the angle unchanged.
        skybox.y = 1f;
        Engine.Step(64);
        float turned = skybox.transform.localEulerAngles.y;
        Assert.InRange(turned, 66f, 68f);
        skybox.enabled = false;
        Engine.Step(64);
        Assert.Equal(turned, skybox.transform.localEulerAngles.y);
    }

    [Fact]
    public void WaterScrollsWithTime()
    {
        var water = ExampleScene.Build(scene => ExampleScene.Add<Water>("Water", scene));
        water.waterMaterial = new Material();
        Engine.Step(128);
        // After 128 frames both texture offset axes are expected at 1.5 × 2 × 5 = 15, to three
        // decimals.
        Assert.Equal(1.5f * 2f * 5f, water.waterMaterial.mainTextureOffset.x, 3);
        Assert.Equal(1.5f * 2f * 5f, water.waterMaterial.mainTextureOffset.y, 3);
    }

    [Fact]
    public void WheelSpinsWithTheArrowKeys()
    {
        var wheel = ExampleScene.Build(ExampleScene.Wheel);
        // The stub Shader hands out one id per name, so this id matches the one the wheel writes
        // through.
        var motion = Shader.PropertyToID("_MotionAmount");
        Input.SetKey(KeyCode.UpArrow, true);
        Engine.Step(8);
        Assert.Equal(0.05f, wheel.motionVectorRenderer.material.GetFloat(motion), 3);
        Engine.Step(64);
        Assert.Equal(0.25f, wheel.motionVectorRenderer.material.GetFloat(motion));
        Input.SetKey(KeyCode.UpArrow, false);
        Input.SetKey(KeyCode.DownArrow, true);
        Engine.Step(320);
        Assert.Equal(100f, wheel.GetComponent<Rigidbody>().angularVelocity.x, 3);
        Assert.Equal(-0.25f, wheel.motionVectorRenderer.material.GetFloat(motion));
    }

    [Fact]
    public void PrefabInstantiateSpawnsThePrefabAndLoadsAllLightmaps()
    {
        var kept = new LightmapData();
        // A lightmap already present must be kept first, followed by the first loader's lightmap
        // and then the spawned loader's.
        LightmapSettings.lightmaps = new[] { kept };
        var spawner = ExampleScene.Build(ExampleScene.Lightmapped);
        Engine.Step();
        // The spawned object must be a new instance, not the prefab. Its renderer gets lightmap
        // index 3 and a scale-offset w of 0.5.
        var spawned = spawner.Loaders[1];
        Assert.NotSame(spawner.GoToInstantiate, spawned.gameObject);
        Assert.Equal(new[] { kept.lightmapColor, spawner.Loaders[0].Lightmaps[0] }.Concat(spawned.Lightmaps), LightmapSettings.lightmaps.Select(l => l.lightmapColor));
        var renderer = spawned.gameObject.GetComponentInChildren<Renderer>();
        Assert.Same(renderer, spawned.Renderers[0]);
        Assert.Equal(3, renderer.lightmapIndex);
        Assert.Equal(0.5f, renderer.lightmapScaleOffset.w);
    }
}
