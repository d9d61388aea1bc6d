using UnityEngine;

/// <summary>
/// The menu background. It is kept across scene loads, so MenuMadness spawns one only where none
/// exists.
/// </summary>
public class MenuClipBg : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
