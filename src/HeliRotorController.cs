using UnityEngine;

/// <summary>
/// Spins the rotor about its own y axis; helixMovement sets RotarSpeed in degrees per second.
/// </summary>
public class HeliRotorController : MonoBehaviour
{
    public float RotarSpeed;

    void Update()
    {
        transform.Rotate(new Vector3(0, RotarSpeed * Time.deltaTime, 0));
    }
}
