using UnityEngine;

/// <summary>
/// Editor-set normalized time from 0 to 1; OnValidate does nothing.
/// </summary>
public class RandomParticlePoint : MonoBehaviour
{
    // Слайдер в редакторе, так что можно менять значения в Edit или Play режимах.
    // Только значения в диапазоне 0.0 и 1.0 разрешены.
    [Range(0.0f, 1.0f)]
    public float normalizedTime;

    // Вызывается редактором, когда данные загружены или меняются.
    void OnValidate()
    {
    }
}
