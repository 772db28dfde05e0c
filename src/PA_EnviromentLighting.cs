/*
 * Applies its skybox, ambient intensity and fog settings to the scene whenever enabled.
 */
using UnityEngine;

public class PA_EnviromentLighting : MonoBehaviour
{
    public Material skybox;
    [Range(0,8)]
    public float brightness;
	public bool fog;
	public Color fogColor = Color.white;

    void OnEnable()
    {
        RenderSettings.skybox = skybox;
        RenderSettings.ambientIntensity = brightness;
		RenderSettings.fog = fog;
		RenderSettings.fogColor = fogColor;
        // Recomputes environment lighting so the new skybox takes effect.
        DynamicGI.UpdateEnvironment();
    }
    void Update()
    {
    }
}
