using UnityEngine;

/// <summary>
/// Reads the saved settings when a scene asks. Only the window mode is kept; the game itself is
/// not saved, so the title and the system menu refuse those entries.
/// </summary>
public class saveData : MonoBehaviour
{
    /// <summary>
    /// Sent by LogoCtrl before it reads window: 0 is windowed, any other value fullscreen. With
    /// nothing saved the current value stays.
    /// </summary>
    void LoadR()
    {
        GManager.instance.window = PlayerPrefs.GetInt("window", GManager.instance.window);
    }
}
