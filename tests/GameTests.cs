/*
 * Plays the game through text commands, scene starts and direct edits of objects, components and
 * PlayerPrefs, then checks what the cameras, heroes, vehicles and saved progress end up as. Every
 * test shares one running game and one PlayerPrefs store, so the assembly attribute below turns
 * off parallel test runs, and every test starts its own scene first. Run checks each command's
 * reply, Obj and Get look objects up by name in whatever scene is loaded, and Level starts a level
 * and waits out its intro before returning the starting hero.
 */
using CompleteProject;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of the game played through the example's scenes and commands, then the rules that the
/// jobs rest on. Screen points: left (100, 680), right (500, 680), jump (1100, 680), refresh
/// (1100, 70), helm (1160, 360), icons beer (520, 70), bunny (640, 70), elephant (760, 70).
/// </summary>
public class GameTests
{
    /// <summary>
    /// Runs the commands in order; the first reply containing "cannot read" fails the test, and the
    /// commands after it are not run.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Assert.DoesNotContain("cannot read", Commands.Run(command));
    }

    /// <summary>
    /// GameObject.Find returns null for a missing or inactive object, so Assert.Null on Obj shows
    /// that an object was destroyed or hidden.
    /// </summary>
    static GameObject Obj(string name) => GameObject.Find(name);
    /// <summary>
    /// GetComponent gives null when the component is absent, but a missing object makes this throw
    /// instead.
    /// </summary>
    static T Get<T>(string name) where T : class => Obj(name).GetComponent<T>();
    /// <summary>
    /// Looked up again on every read, so after a scene load it refers to the new camera.
    /// </summary>
    static CameraFollow Follow => Get<CameraFollow>("Main Camera");

    /// <summary>A level whose intro is over and whose buttons have slid in. A held touch reaches
    /// the heroes and vehicles one frame late: CameraFollow reads it in Update, after their
    /// FixedUpdate.</summary>
    static GameObject Level(string level = "1")
    {
        Scenes.Start(level);
        Run("wait 150");
        return Obj("beer");
    }

    /// <summary>
    /// Moves only the transform and leaves the Rigidbody velocity as it was, so tests that need a
    /// known speed set it separately.
    /// </summary>
    static void Place(GameObject hero, float x, float y = 0) => hero.transform.position = new Vector3(x, y, 0);

    // Main menu

    [Fact]
    public void MenuChoiceDimsTheLinesZoomsOutThenLoadsLevelOne()
    {
        Scenes.Start();
        // A click one wait after the start changes nothing, which shows the menu ignores input at
        // first.
        Run("click 100 50", "wait 1");
        Assert.False(Get<endLevel>("Main Camera").enabled);
        Run("wait 110", "click 100 50", "wait 50");
        Assert.True(Get<Light>("dirLine0").intensity < 0.1f);
        Assert.True(Get<Light>("dirLine1").intensity > 0.9f);
        Assert.True(Get<Camera>("Main Camera").fieldOfView > 60);
        Assert.Null(Get<menuCookies>("Directional Light"));
        Assert.Equal("menu", Application.loadedLevelName);
        Run("wait 100");
        Assert.Equal("1", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(200, 190, 3, "3")]
    [InlineData(200, 190, 0, "1")]
    [InlineData(100, 300, 0, "menu")]
    public void MenuResumeLoadsTheSavedLevelOrOneAndExitQuits(int x, int y, int saved, string level)
    {
        Scenes.Start();
        // A zero row leaves maxLevel untouched, so the resume button falls back to level 1.
        if (saved > 0)
            PlayerPrefs.SetInt("maxLevel", saved);
        Run("wait 110", "click " + x + " " + y, "wait 150");
        Assert.Equal(level, Application.loadedLevelName);
        // Only the exit row, which stays on the menu, sets Engine.quit.
        Assert.Equal(level == "menu", Engine.quit);
    }

    [Fact]
    public void MenuLightCookieMovesEveryEightSecondsAndWraps()
    {
        Scenes.Start();
        Light light = Get<Light>("Directional Light");
        Texture[] images = Get<menuCookies>("Directional Light").cookieImgs;
        // The first cookie appears between 395 and 405 waits and is image 2; 400 waits later it
        // has wrapped to image 0.
        Run("wait 395");
        Assert.Null(light.cookie);
        Run("wait 10");
        Assert.Same(images[2], light.cookie);
        Run("wait 400");
        Assert.Same(images[0], light.cookie);
    }

    // Level intro and Escape

    [Fact]
    public void LevelIntroNarrowsTheViewThenFadesToTheCameraColourAndStops()
    {
        Scenes.Start("1");
        Camera cam = Get<Camera>("Main Camera");
        Run("wait 1");
        // The view starts at 179 and loses 1.3 per step. 92 steps would give 179 - 119.6 = 59.4,
        // so the next assert shows it stops at 60.
        Assert.Equal(179 - 1.3f, cam.fieldOfView, 3);
        Run("wait 91");
        Assert.Equal(60, cam.fieldOfView);
        // The background is still fully red when the narrowing ends; only then does it fade.
        Assert.Equal(1, cam.backgroundColor.r);
        Run("wait 60");
        Assert.Equal(new[] { 0.2f, 0.4f, 0.8f }, new[] { cam.backgroundColor.r, cam.backgroundColor.g, cam.backgroundColor.b });
        Assert.False(Get<startLevel>("Main Camera").enabled);
    }

    [Fact]
    public void EscapeGoesToTheMenuWithoutSavingButNotDuringTheIntro()
    {
        Scenes.Start("1");
        // Escape ten waits in falls inside the intro and is ignored, so level 1 is still loaded
        // 200 waits later.
        Run("wait 10", "key Escape", "wait 200");
        Assert.Equal("1", Application.loadedLevelName);
        Run("key Escape", "wait 150");
        Assert.Equal("menu", Application.loadedLevelName);
        // Leaving by Escape writes no progress.
        Assert.Equal(0, PlayerPrefs.GetInt("maxLevel"));
    }

    // On-screen controls and camera

    [Fact]
    public void ButtonsSlideInAndHeldTouchesSetTheirFlags()
    {
        Scenes.Start("1");
        // A touch before the buttons slide in sets no flag.
        Run("touch 1 100 680");
        Assert.False(Follow.buttonLeftTouch);
        Run("wait 100", "touch 1 100 680 500 680 1100 680");
        Assert.True(Follow.buttonLeftTouch && Follow.buttonRightTouch && Follow.buttonUpTouch);
        // With no touch on the next frame, every flag is clear again, so the flags follow the
        // current touch and do not latch.
        Run("wait 1");
        Assert.False(Follow.buttonLeftTouch || Follow.buttonRightTouch || Follow.buttonUpTouch);
    }

    [Fact]
    public void CameraFollowsWithAMirroredOffsetAndStaysWithinItsBounds()
    {
        GameObject beer = Level();
        Transform cam = Obj("Main Camera").transform;
        Run("touch 40 500 680", "wait 100");
        // Walking right puts the camera 2 units ahead of the hero; walking left mirrors it to 2
        // behind.
        Assert.Equal(beer.transform.position.x + 2, cam.position.x, 2);
        Run("touch 40 100 680", "wait 100");
        Assert.Equal(beer.transform.position.x - 2, cam.position.x, 2);
        Run("touch 200 100 680");
        // A long walk left stops the camera at its left bound of -5.
        Assert.True(cam.position.x >= -5 && cam.position.x < -4.9f);
    }

    // Hero movement and switching

    [Fact]
    public void HeroWalksTurnsRoundAndJumpsFromTheGround()
    {
        GameObject beer = Level();
        Animator anim = beer.GetComponent<Animator>();
        Run("touch 21 100 680");
        Assert.Equal(-1, beer.transform.position.x, 3);
        Assert.True(anim.GetBool("IsWalking"));
        // A quaternion y of -0.7071 is sin(-45°), a half-angle for a -90° turn about y, so the
        // hero faces left.
        Assert.Equal(-0.7071f, beer.transform.rotation.y, 3);
        Run("wait 2");
        Assert.False(anim.GetBool("IsWalking"));
        Run("touch 2 1100 680");
        // Jumping from the ground sets an upward speed of 5.4.
        Assert.Equal(5.4f, beer.GetComponent<Rigidbody>().velocity.y, 3);
    }

    [Fact]
    public void HeroDoesNotJumpInTheAirFromACarOrWhileFallingAndIsCappedAtSix()
    {
        GameObject beer = Level();
        Rigidbody body = beer.GetComponent<Rigidbody>();
        Run("touch 30 1100 680");
        Assert.Equal(5.4f, body.velocity.y, 3);

        Place(beer, 0);
        // A hero already falling at -2 keeps that speed when jump is pressed.
        body.velocity = new Vector3(0, -2, 0);
        Run("touch 2 1100 680");
        Assert.Equal(-2, body.velocity.y, 3);

        // Raised to y 1 at x 18, the hero gets no jump from there.
        Place(beer, 18, 1);
        body.velocity = Vector3.zero;
        Run("touch 2 1100 680");
        Assert.Equal(0, body.velocity.y);

        Place(beer, 0);
        // A jump force of 500 would be far too high, and the speed is capped at 6.
        beer.GetComponent<PlayerMovement>().jump = 500;
        Run("touch 2 1100 680");
        Assert.Equal(6, body.velocity.y);
    }

    [Fact]
    public void TappingAnIconSwitchesTheHero()
    {
        GameObject beer = Level(), bunny = Obj("bunny");
        // After the bunny icon is tapped, holding right moves only the bunny; the beer hero stays
        // put and is disabled.
        Run("click 640 70", "touch 21 500 680");
        Assert.Same(bunny.transform, Follow.target);
        Assert.Equal(-1, bunny.transform.position.x, 3);
        Assert.Equal(0, beer.transform.position.x);
        Assert.False(beer.GetComponent<PlayerMovement>().enabled);
        // Swapping the collider tags keeps anything that checks the "Player" tag reacting to the
        // active hero only.
        Assert.Equal("PlayerDisabled", beer.transform.FindChild("collider").tag);
        Assert.Equal("Player", bunny.transform.FindChild("collider").tag);
    }

    // Car and helicopter

    [Fact]
    public void HelmButtonDrivesTheCarAndPutsTheHeroBackAboveIt()
    {
        GameObject beer = Level(), car = Obj("car");
        // Holding right for 310 brings the hero to the car; the helm click hides the hero, and the
        // camera follows the car.
        Run("touch 310 500 680", "click 1160 360");
        Assert.False(beer.activeSelf);
        Assert.Same(car.transform, Follow.target);
        Run("touch 11 500 680");
        Assert.Equal(1.6f, car.GetComponent<Rigidbody>().velocity.x, 3);
        Assert.True(car.transform.FindChild("Wheel_RF").GetComponent<Animation>().IsPlaying("Fan_Rotate_Right"));
        Run("click 1160 360");
        Assert.True(beer.activeSelf);
        // Leaving puts the hero 1.5 above the car at the car's x.
        Assert.Equal(car.transform.position.y + 1.5f, beer.transform.position.y, 3);
        Assert.Equal(car.transform.position.x, beer.transform.position.x, 3);
        Assert.False(car.GetComponent<carMovement>().enabled);
    }

    [Fact]
    public void HelmButtonFliesTheHelicopterAndSpinsItsRotor()
    {
        GameObject beer = Level(), heli = Obj("helicopter");
        HeliRotorController rotor = heli.transform.FindChild("Rotar").GetComponent<HeliRotorController>();
        // At x 24 the helicopter's helm is offered after two waits.
        Place(beer, 24);
        Run("wait 2", "click 1160 360");
        Assert.Equal(700, rotor.RotarSpeed);
        Run("touch 11 500 680 1100 680");
        // Compared as strings because Vector3.ToString rounds to one decimal, which absorbs small
        // float error in 2.4.
        Assert.Equal(new Vector3(2.4f, 2.4f, 0).ToString(), heli.GetComponent<Rigidbody>().velocity.ToString());
        Assert.True(heli.transform.rotation.z < 0);
        Assert.Equal(1, heli.transform.rotation.w);
        Assert.NotEqual(0, rotor.transform.rotation.y);
        Run("click 1160 360");
        // Leaving drops the rotor to an idle speed of 100 instead of stopping it.
        Assert.Equal(100, rotor.RotarSpeed);
        Assert.False(heli.GetComponent<helixMovement>().enabled);
        Assert.Equal(heli.transform.position.y + 1.5f, beer.transform.position.y, 3);
    }

    [Fact]
    public void HelmOfferLapsesIsTakenAwayAndLocksTheIcons()
    {
        GameObject beer = Level();
        Place(beer, 16);
        Run("wait 2");
        Place(beer, 0);
        // Once the hero is away from the car, the offer lapses within 80 waits and the helm click
        // does nothing.
        Run("wait 80", "click 1160 360");
        Assert.Same(beer.transform, Follow.target);

        Place(beer, 16);
        Run("wait 2");
        Place(beer, 0);
        // HideCarButton withdraws the offer at once, with no waiting.
        Follow.HideCarButton();
        Run("click 1160 360");
        Assert.Same(beer.transform, Follow.target);

        Place(beer, 16);
        Run("wait 2", "click 640 70", "click 1160 360");
        // Switching heroes while the offer is shown drops it, so the helm click leaves the bunny
        // in charge.
        Assert.Same(Obj("bunny").transform, Follow.target);

        Run("click 520 70", "wait 2", "click 1160 360", "click 640 70");
        // While the car is driven, tapping the bunny icon is ignored: the camera stays on the car
        // and the bunny stays disabled.
        Assert.Same(Obj("car").transform, Follow.target);
        Assert.False(Obj("bunny").GetComponent<PlayerMovement>().enabled);
    }

    // Level end and restart

    [Fact]
    public void ReachingTheFinishFadesZoomsSavesAndLoadsTheNextLevel()
    {
        GameObject beer = Level();
        Camera cam = Get<Camera>("Main Camera");
        Place(beer, 32);
        Run("touch 30 500 680");
        Assert.NotNull(Obj("applouse"));
        Run("wait 60");
        // A blue value above 1 shows the fade pushes past the normal colour range.
        Assert.True(cam.backgroundColor.b > 1 && cam.fieldOfView > 60);
        Assert.True(cam.GetComponent<AudioSource>().pitch < 1);
        Assert.Equal("1", Application.loadedLevelName);
        Run("wait 100");
        Assert.Equal("2", Application.loadedLevelName);
        // Reaching level 2 saves 2 as the highest level.
        Assert.Equal(2, PlayerPrefs.GetInt("maxLevel"));
    }

    [Theory]
    [InlineData("5", true, 7, 7)]
    [InlineData("secret", true, 0, 0)]
    [InlineData("5", false, 0, 0)]
    public void SavedMaxLevelOnlyGrowsAndSkipsNamesAndUnsavedLevels(string next, bool save, int saved, int expected)
    {
        Level();
        if (saved > 0)
            PlayerPrefs.SetInt("maxLevel", saved);
        endLevel end = Get<endLevel>("Main Camera");
        // Enabling endLevel directly starts the ending without reaching the finish. Rows: a lower
        // level 5 keeps the saved 7, a name such as "secret" is not saved, and saveNextLevel false
        // saves nothing.
        end.nextLevel = next;
        end.saveNextLevel = save;
        end.enabled = true;
        Run("wait 150");
        Assert.Equal(expected, PlayerPrefs.GetInt("maxLevel"));
    }

    [Fact]
    public void RefreshReloadsTheCurrentLevel()
    {
        GameObject beer = Level("2");
        Run("touch 20 500 680", "click 1100 70");
        // Refresh ends the level without the applause object.
        Assert.Null(Obj("applouse"));
        Run("wait 150");
        Assert.Equal("2", Application.loadedLevelName);
        // The reload puts the hero back at x 0 and records no progress.
        Assert.Equal(0, Obj("beer").transform.position.x);
        Assert.Equal(0, PlayerPrefs.GetInt("maxLevel"));
    }

    // Level props

    [Fact]
    public void PropsReactToTheHeroOnHisWay()
    {
        Level();
        Run("touch 80 500 680");
        // After 80 frames walking right the hero has passed the colour button, which turns the
        // view red, swaps the red objects and plays its sound.
        Assert.Equal(new Color(0.8f, 0.2f, 0.2f), Get<Camera>("Main Camera").backgroundColor);
        Assert.Null(Obj("redHidden"));
        Assert.NotNull(Obj("redVisible"));
        Assert.True(Get<AudioSource>("colorButton").isPlaying);
        Run("touch 50 500 680");
        // The doNotPlayer block is solid for a stretch and then turns back into a trigger; further
        // on, the wall goes and the hidden mesh shows.
        Assert.False(Get<BoxCollider>("doNotPlayer").isTrigger);
        Run("touch 40 500 680");
        Assert.True(Get<BoxCollider>("doNotPlayer").isTrigger);
        Run("touch 40 500 680");
        Assert.Null(Obj("wall"));
        Assert.NotNull(Obj("hiddenMesh"));
    }

    [Fact]
    public void BoxOnTheSwitchRaisesTheTableUntilItIsDestroyed()
    {
        Scenes.Start("1");
        GameObject table = Obj("upTable");
        Run("wait 1");
        // The box starts locked only along z, so it can fall onto the switch.
        Assert.Equal(RigidbodyConstraints.FreezePositionZ, Get<Rigidbody>("box").constraints);
        Run("wait 50");
        Assert.Null(Obj("switch"));
        Assert.Equal(2.5f, table.transform.position.y, 3);
        Run("wait 70");
        // Unity's bool conversion is false for a destroyed object even though the C# reference is
        // not null.
        Assert.False((bool)table);
    }

    [Fact]
    public void NormalButtonHidesItsGroupAtStartAndHiddenMeshWithoutTargetHidesItself()
    {
        GameObject beer = Level(), group = new GameObject("group");
        colorButton normal = new GameObject("normalButton").AddComponent<colorButton>();
        normal.camera = Obj("Main Camera");
        // The null entry comes before the group, and the group is still hidden, so the loop
        // carries on past nulls.
        normal.normalHidden = new GameObject[] { null, group };
        normal.normalVisible = new GameObject[0];
        // With no target left to hide, the mesh hides itself when the hero arrives, and the wall
        // stays.
        Get<hiddenMeshOnEnter>("hiddenMesh").hide = null;
        Place(beer, 10);
        Run("wait 2");
        Assert.False(group.activeSelf);
        Assert.Null(Obj("hiddenMesh"));
        Assert.NotNull(Obj("wall"));
    }
}
