/*
 * Draws a full-screen background and three image buttons that slide in from the left edge and,
 * once hideButtons is called, slide back out to the left. Clicking any button stores the choice in
 * mst, removes the menuCookies component from directionLight and enables the endLevel component
 * found in Start.
 */
using UnityEngine;

/// <summary>
/// main menu script
/// </summary>
public class mainMenu : MonoBehaviour
{
    public enum menuState 
    {
        /*menu*/
        none,
        newGame,
        resume,
        exit
    }

    public Texture2D planeCamera;
    private Rect posPlaneCamera;
    public Texture2D newGame;
    public Texture2D resume;
    public Texture2D exit;
    private Rect newGameRect, resumeRect, exitRect ;
    public GameObject directionLight;

    private endLevel el;
    private float time;
    public menuState mst;

    private bool hideButton;

	void Start ()
    {
        float sw = Screen.width, sh = Screen.height;
        posPlaneCamera = new Rect(0, 0, sw, sh);

        //new game, resume, exit
        const float m1 = 150;
        // Negative x places each button off-screen to the left; Update then moves it right by 300
        // units per second until x reaches 30, 60 or 26, and the last step can overshoot slightly.
        newGameRect = new Rect(-520f, 20f, m1 * 2, m1 * 0.5f);
        resumeRect = new Rect(-390f, 140f, m1 * 2.2f, m1 * 0.7f);
        exitRect = new Rect(-584f, 270f, m1 * 1.6f, m1 * 0.5f);
        el = GetComponent<endLevel>();
	}

    void Update()
    {
        time = Time.deltaTime * 300;

        //hiding button
        if (hideButton) {
            time = Time.deltaTime * 300;
            // At 60 frames per second time is 5, so per frame new game moves about 8.85, resume
            // about 7.78 and exit 5; nothing stops this movement.
            newGameRect.x -= (time + time / 1.3f);
            resumeRect.x -= (time + time / 1.8f);
            exitRect.x -= time;
        }
        else
        {
            if (newGameRect.x < 30)
                newGameRect.x += time;
            if (resumeRect.x < 60)
                resumeRect.x += time;
            if (exitRect.x < 26)
                exitRect.x += time;
        }
    }

    void OnGUI()
    { 
        GUI.DrawTexture(posPlaneCamera, planeCamera);

        // GUI.Button returns true only on the frame of the click.
        if (GUI.Button(newGameRect, newGame, GUIStyle.none))
        {
            mst = menuState.newGame;
            Destroy(directionLight.GetComponent<menuCookies>());
            el.enabled = true;
        }
        if (GUI.Button(resumeRect, resume, GUIStyle.none))
        {
            mst = menuState.resume;
            Destroy(directionLight.GetComponent<menuCookies>());
            el.enabled = true;
        }
        if (GUI.Button(exitRect, exit, GUIStyle.none))
        {
            mst = menuState.exit;
            Destroy(directionLight.GetComponent<menuCookies>());
            el.enabled = true;
        }
    }

    public void hideButtons()
    {
        hideButton=true;
    }
}
