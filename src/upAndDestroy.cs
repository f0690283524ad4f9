/*
 * Raises its object at 3 units per second from where it started, and destroys it once it is more
 * than 7 units higher.
 */
using UnityEngine;

public class upAndDestroy : MonoBehaviour
{
    Vector3 pos;
    float plusY = 7;

    void Start()
    {
        pos = transform.position;
        plusY += pos.y;
    }

    // Update is called once per frame
    void Update()
    {
        pos.y += Time.deltaTime * 3;

        transform.position = pos;

        if (pos.y > plusY)
        {
            Destroy(gameObject);
        }

    }
}
