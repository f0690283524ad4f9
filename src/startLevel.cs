/*
 * Plays an intro on the attached camera. Start saves the camera's background colour and field of
 * view, then sets a 179-degree view and a white background. Update narrows the view by 65 degrees
 * per second back to the saved value, then fades each colour channel down to the saved colour. The
 * component disables itself once the colour matches.
 */
using UnityEngine;

public class startLevel : MonoBehaviour
{
    private float r, g, b, dist;
    private Camera c;
    private Color col;
    private float time;
    private bool delDist = true;

    void Start()
    {
        c = GetComponent<Camera>();

        r = c.backgroundColor.r;
        g = c.backgroundColor.g;
        b = c.backgroundColor.b;
        dist = c.fieldOfView;

        col.r = 1;
        col.g = 1;
        col.b = 1;

        c.fieldOfView = 179;
        c.backgroundColor = col;
    }

    void Update()
    {
        if (delDist)
        {
            // The step is stored only during the zoom; the colour fade below reuses the last
            // stored step on every frame.
            time = Time.deltaTime;
            c.fieldOfView -= time * 65;

            if (c.fieldOfView <= dist)
            {
                c.fieldOfView = dist;
                delDist = false;
            }
        }
        else {
            if (col.r > r)
                col.r -= time;
            else
                col.r = r;

            if (col.g > g)
                col.g -= time;
            else
                col.g = g;

            if (col.b > b)
                col.b -= time;
            else
                col.b = b;

            c.backgroundColor = col;

            // Exact comparison works because each channel is set to its saved value once it gets
            // there.
            if (col.r == r && col.g == g && col.b == b)
                enabled = false;
        }

    }


}
