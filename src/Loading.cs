using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts loading GamePlay asynchronously; the fill bar is animated over time, not driven by load
/// progress.
/// </summary>
public class Loading : MonoBehaviour
{
    public Image LoadingImage;
    AsyncOperation async;
    // Start is called before the first frame update
    void Start()
    {
        if(PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.HideBanner();
        }
        async = SceneManager.LoadSceneAsync("GamePlay");
    }

    // Update is called once per frame
    void Update()
    {
        //update fill amount......
        LoadingImage.fillAmount += (0.1f * Time.deltaTime);
    }
}
