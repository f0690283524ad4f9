/*
 * Plays a closing transition on the camera it is attached to and then leaves the scene. Start
 * tells the game apart from the main menu by whether a CameraFollow is present, hides that
 * screen's buttons, and finds the sounds. FixedUpdate steadily lowers their pitch or volume.
 * Update first fades, either the scene's background to white or across the two menu lights, then
 * widens the field of view. Once zoomed out it calls loadNextLevel, which chooses by menu choice,
 * reload flag or next level name.
 */
using UnityEngine;
using CompleteProject;

public class endLevel : MonoBehaviour {

    private const string MAX_LEVEL = "maxLevel";
    private const string FIRST_LEVEL = "1";

    private Camera c;
    private Color col;
    /// <summary>
    /// Set when the fade ends; Update then moves on to the zoom phase.
    /// </summary>
    private bool fadeDone;
    private CameraFollow cf;
    private bool isMenu;
    private mainMenu mm;
    public GameObject dirLine0, dirLine1;
    private Light dl0, dl1;
    private AudioSource audio;
    private AudioSource audioApplause;
    private AudioSource audioOtherSound;
    public GameObject otherSound;

    //used to relaod level won't be any level to load next (the last level)
    public bool reloadLevel = false;
    private float time;
    public string nextLevel;
    /// <summary>
    /// Cleared before loadNextLevel is called, so the load is requested only once.
    /// </summary>
    private bool isZoomingOut = true;
    //true by default. Set to false, if you have a secret level you don't want to save
    public bool saveNextLevel = true;

	// Use this for initialization
	void Start () {
        c = GetComponent<Camera>();
        col = c.backgroundColor;
        cf = GetComponent<CameraFollow>();
        if (cf)
        {
            cf.hideButtons();
        }
        else
        {
            isMenu = true;
            mm = GetComponent<mainMenu>();
            mm.hideButtons();
            dl0 = dirLine0.GetComponent<Light>();
            dl1 = dirLine1.GetComponent<Light>();
        }
        audio = GetComponent<AudioSource>();
        // Applause plays only when moving on to a named level, never in the menu, on a restart or
        // on the way back to "menu".
        if (nextLevel != string.Empty && !isMenu && !reloadLevel && nextLevel != "menu")
        {
            //get applause sound
            Transform trans = transform.FindChild("applouse");
            trans.gameObject.SetActive(true);
            //sound assigned
            audioApplause = trans.GetComponent<AudioSource>();
        }
        if(otherSound != null)
        {
            //get other sound if any
            audioOtherSound = otherSound.GetComponent<AudioSource>();
        }
	}

    void FixedUpdate()
    {
        if (audio)
        {
            audio.pitch -= 0.01f;
        }

        if (audioApplause)
        {
            audioApplause.volume -= 0.008f;
        }

        if(audioOtherSound != null)
        {
            audioOtherSound.pitch -= 0.008f;
        }
    }

	// Update is called once per frame
	void Update () {
        if (!fadeDone)
        {
            // Each frame's delta is added, so the fade lasts about one second.
            time = Time.deltaTime;
            if (isMenu)
            {
                dl0.intensity -= time;
                dl1.intensity += time;
                // Starting at intensity 1, this fade ends after about 0.9 seconds.
                if (dl0.intensity < 0.1f)
                {
                    fadeDone = true;
                }
            }
            else
            {
                col.r += time;
                col.g += time;
                col.b += time;
                c.backgroundColor = col;
                // Only the red channel is tested. Green and blue rise at the same rate.
                if (col.r > 1)
                {
                    fadeDone = true;
                }
            }
        }
        else if (isZoomingOut)
        {
            // The view widens 65 degrees per second, so from 60 degrees it passes 177 after about
            // 1.8 seconds.
            c.fieldOfView += Time.deltaTime * 65;
            if (c.fieldOfView > 177)
            {
                isZoomingOut = false;
                loadNextLevel();
            }
        }
	}

    void loadNextLevel()
    {
        if (isMenu)
        {
            switch (mm.mst)
            {
                case mainMenu.menuState.newGame:
                    Application.LoadLevel(FIRST_LEVEL);
                    break;
                case mainMenu.menuState.resume:
                    int maxLevel = PlayerPrefs.GetInt(MAX_LEVEL);
                    // With no saved progress GetInt returns 0, so resume starts at level 1.
                    if (maxLevel < 1)
                    {
                        maxLevel = 1;
                    }
                    // Scenes are loaded by name, so a level number is turned into its text form.
                    Application.LoadLevel(maxLevel.ToString());
                    break;
                case mainMenu.menuState.exit:
                    Application.Quit();
                    break;
            }
        }
        else if (reloadLevel)
        {
            //restart level
            Application.LoadLevel(Application.loadedLevelName);
        }
        else if (nextLevel != string.Empty)
        {
            if (saveNextLevel)
            {
                //level with save enabled
                int maxLevel = PlayerPrefs.GetInt(MAX_LEVEL);
                int nextLevelInt;
                // Only numeric level names above the saved maximum are stored. Replaying an
                // earlier level never lowers progress, and a non-numeric name loads without
                // saving.
                if (int.TryParse(nextLevel, out nextLevelInt) && nextLevelInt > maxLevel)
                {
                    //save new level
                    PlayerPrefs.SetInt(MAX_LEVEL, nextLevelInt);
                }
            }
            //loadNextLevel - not menu
            Application.LoadLevel(nextLevel);
        }
    }

}
