using UnityEngine;

/// <summary>
/// Placed in the main menu. The flags are static, so every later scene reads them: the ad plugin is
/// ready, ads are removed, and the current rewarded video has already paid out.
/// </summary>
public class PluginsInitialization : MonoBehaviour
{
    public static bool isPluginInitialized;
    public static bool isRemoveAds;
    public static bool isRewarded;

    void Awake()
    {
        isPluginInitialized = true;
    }
}
