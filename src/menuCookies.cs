using UnityEngine;

/*
 * very simple script
 * whis makes change cookies
 */

public class menuCookies : MonoBehaviour
{
    public Texture[] cookieImgs;

    private Light l;
    /// <summary>
    /// Starts at 1, so the first switch after 8 seconds shows index 2, or 0 if there are fewer than
    /// three images.
    /// </summary>
    private int cookieIndex=1;
    private float time = 8;

	void Start ()
    {
        l = GetComponent<Light>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        time -= Time.deltaTime;
        if (time < 0) {
            time = 8;
            nextCookie();
        }
	}

    void nextCookie()
    {
        // Wraps to 0 after the last image.
        if (++cookieIndex > cookieImgs.Length-1)
            cookieIndex = 0;
        try
        {
            l.cookie = cookieImgs[cookieIndex];
        }
        catch (UnityException) { }
    }
}
