/*
 * Builds the game's scenes as objects in code and gives the engine a lookup from scene name to
 * builder, which Engine.Load calls after it clears the old objects. Start resets all engine state,
 * saved ints included, before loading, so each call is a fresh run. The menu builder sets up the
 * menu scripts on a camera with three lights. Each level builder lays out the same course along x:
 * the heroes at 0 to -4, the props, the car and the helicopter, and the finish at 34. It then
 * points the camera's scripts at them. Components added here get Awake and Start only on the next
 * engine frame.
 */
using CompleteProject;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The game's scenes, built in code as the Unity scenes would hold them: "menu" and the
    /// numbered levels, which share one layout. The art is blank placeholders.
    /// </summary>
    public static class Scenes
    {
        /// <summary>A fresh run of the game, starting in the given scene.</summary>
        public static void Start(string level = "menu")
        {
            Engine.Reset();
            // Load looks each name up through this delegate, so it must be set before the first
            // Load. Application.LoadLevel goes through it later too, when Frame loads the
            // requested level at its end.
            Engine.scenes = Find;
            Engine.Load(level);
        }

        static System.Action Find(string name)
        {
            if (name == "menu")
                return Menu;
            // Any positive whole number names a level, so "1", "2" and so on all build the same
            // layout. "0", negative numbers and other names give null, which Load logs before it
            // returns, leaving the current scene as it was.
            if (int.TryParse(name, out int number) && number > 0)
                return () => Level(number);
            return null;
        }

        /// <summary>
        /// Only the name shows anywhere: the light's cookie log prints it.
        /// </summary>
        static Texture2D Blank(string name) => new Texture2D(1, 1) { name = name };

        static GameObject Thing(string name, float x, float y, Transform parent = null)
        {
            GameObject thing = new GameObject(name);
            thing.transform.position = new Vector3(x, y, 0);
            // Setting the parent after the position keeps (x, y) as the world position, because
            // the parent setter stores the offset from the parent. For example, the rotor placed
            // at (26, 2) under the helicopter at (26, 1) ends with the local offset (0, 1, 0).
            thing.transform.parent = parent;
            return thing;
        }

        static BoxCollider Box(GameObject thing, float width, float height, bool trigger)
        {
            BoxCollider box = thing.AddComponent<BoxCollider>();
            // Width and height are full sizes centred on the object. For example, the ground at x
            // 17 with width 70 spans x -18 to 52. Depth 1 means any two boxes at z 0 overlap in z.
            box.size = new Vector3(width, height, 1);
            box.isTrigger = trigger;
            return box;
        }

        static void Menu()
        {
            GameObject cam = Thing("Main Camera", 0, 1);
            cam.AddComponent<Camera>();
            GameObject light = Thing("Directional Light", 0, 3);
            light.AddComponent<Light>();
            light.AddComponent<menuCookies>().cookieImgs = new Texture[] { Blank("cookie0"), Blank("cookie1"), Blank("cookie2") };
            GameObject line0 = Thing("dirLine0", -2, 3), line1 = Thing("dirLine1", 2, 3);
            line0.AddComponent<Light>().intensity = 1;
            line1.AddComponent<Light>().intensity = 0;

            mainMenu menu = cam.AddComponent<mainMenu>();
            menu.planeCamera = Blank("plane");
            menu.newGame = Blank("newGame");
            menu.resume = Blank("resume");
            menu.exit = Blank("exit");
            menu.directionLight = light;
            endLevel end = cam.AddComponent<endLevel>();
            // While disabled, endLevel still gets Awake on the next frame, but it gets no Start
            // and no updates until something enables it.
            end.enabled = false;
            end.dirLine0 = line0;
            end.dirLine1 = line1;
            cam.AddComponent<AudioSource>();
        }

        static void Level(int number)
        {
            GameObject cam = new GameObject("Main Camera");
            cam.transform.position = new Vector3(2, 2, -10);
            cam.AddComponent<Camera>().backgroundColor = new Color(0.2f, 0.4f, 0.8f);
            GameObject applause = Thing("applouse", 2, 2, cam.transform);
            applause.AddComponent<AudioSource>();
            // As a child of the camera it moves with it. While inactive, GameObject.Find cannot
            // see it and its AudioSource gets no Awake.
            applause.SetActive(false);

            GameObject beer = Hero("beer", 0, cam, true), bunny = Hero("bunny", -2, cam, false), elephant = Hero("elephant", -4, cam, false);
            Box(Thing("ground", 17, -0.5f), 70, 1, false);

            GameObject car = Thing("car", 18, 0.5f);
            car.tag = "car";
            Box(car, 3, 1, false);
            car.AddComponent<Rigidbody>().mass = 10;
            carMovement drive = car.AddComponent<carMovement>();
            drive.camera = cam;
            drive.enabled = false;
            foreach (string wheel in new[] { "Wheel_LF", "Wheel_LR", "Wheel_RF", "Wheel_RR" })
                Thing(wheel, 18, 0, car.transform).AddComponent<Animation>();
            VehicleTrigger(car);

            GameObject helicopter = Thing("helicopter", 26, 1);
            helicopter.tag = "car";
            helicopter.AddComponent<Rigidbody>();
            helixMovement fly = helicopter.AddComponent<helixMovement>();
            fly.camera = cam.GetComponent<Camera>();
            fly.enabled = false;
            Thing("Rotar", 26, 2, helicopter.transform).AddComponent<HeliRotorController>();
            VehicleTrigger(helicopter);

            // The props on the way, with tall triggers, since a hero without gravity may walk high.
            GameObject redSwitch = Thing("colorButton", 4, 1.5f);
            // This trigger is 1 wide and 6 tall at (4, 1.5). A hero's 1 x 1 collider touches it
            // while the hero's x is strictly between 3 and 5 and its y is between -2 and 5.
            Box(redSwitch, 1, 6, true);
            redSwitch.AddComponent<AudioSource>();
            colorButton color = redSwitch.AddComponent<colorButton>();
            color.thisColor = colorButton.stateColor.red;
            color.red = new Color(0.8f, 0.2f, 0.2f);
            color.camera = cam;
            color.redHidden = new[] { Thing("redHidden", 5, 3) };
            color.redVisible = new[] { Thing("redVisible", 5, 3) };
            color.redVisible[0].SetActive(false);

            Box(Thing("doNotPlayer", 7, 1.5f), 1, 6, true).gameObject.AddComponent<DoNotPlayer>();
            Box(Thing("hiddenMesh", 10, 1.5f), 1, 6, true).gameObject.AddComponent<hiddenMeshOnEnter>().hide = Thing("wall", 11, 1);

            GameObject table = Thing("upTable", 14, -0.5f);
            Box(Thing("switch", 14, 1.5f), 1, 6, true).gameObject.AddComponent<triggerRotateCube>().upTable = table;
            GameObject box = Thing("box", 14, 0.5f);
            box.tag = "box";
            Box(box, 1, 1, false);
            box.AddComponent<Rigidbody>();

            Box(Thing("finish", 34, 1.5f), 1, 6, true).gameObject.AddComponent<completeLevelTrigger>().mainCamera = cam;

            CameraFollow follow = cam.AddComponent<CameraFollow>();
            follow.target = beer.transform;
            follow.beerPlayer = beer;
            follow.bunnyPlayer = bunny;
            follow.elephantPlayer = elephant;
            follow.cameraMaxLeft = Thing("cameraMaxLeft", -5, 0);
            follow.cameraMaxRight = Thing("cameraMaxRight", 40, 0);
            follow.planeCamera = Blank("plane");
            follow.buttonLeft = Blank("left");
            follow.buttonRight = Blank("right");
            follow.buttonUp = Blank("up");
            follow.buttonRefresh = Blank("refresh");
            follow.beer_icon = Blank("beer");
            follow.bunny_icon = Blank("bunny");
            follow.elepant_icon = Blank("elephant");
            follow.helm_icon = Blank("helm");
            cam.AddComponent<startLevel>();
            endLevel end = cam.AddComponent<endLevel>();
            end.enabled = false;
            // Levels chain without end: level n names n + 1 as the next level, and Find builds any
            // positive number.
            end.nextLevel = (number + 1).ToString();
            cam.AddComponent<AudioSource>();
        }

        /// <summary>Only the hero who plays is moved, and his collider is tagged Player.</summary>
        static GameObject Hero(string name, float x, GameObject cam, bool plays)
        {
            GameObject hero = Thing(name, x, 0);
            hero.tag = "Player";
            hero.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
            hero.AddComponent<Rigidbody>();
            hero.AddComponent<Animator>();
            PlayerMovement move = hero.AddComponent<PlayerMovement>();
            move.camera = cam;
            move.enabled = plays;
            GameObject collider = Thing("collider", x, 0, hero.transform);
            // Every hero object is tagged Player, so only this collider's tag tells the playing
            // hero apart. The props' trigger scripts are handed this child collider, so the bunny,
            // for example, arrives as PlayerDisabled.
            collider.tag = plays ? "Player" : "PlayerDisabled";
            Box(collider, 1, 1, true);
            return hero;
        }

        static void VehicleTrigger(GameObject vehicle)
        {
            Vector3 at = vehicle.transform.position;
            // Placed at the vehicle's own position, the trigger has a local offset of zero and
            // follows the vehicle. Its 5 x 4 box reaches 2.5 to either side, so the car's trigger
            // at x 18 meets a hero collider whose x lies between 15 and 21.
            GameObject trigger = Thing("trigger", at.x, at.y, vehicle.transform);
            Box(trigger, 5, 4, true);
            trigger.AddComponent<carTrigger>();
        }
    }
}
