/*
 * Hides every listed remove-ads button on Awake when PluginsInitialization.isRemoveAds is set;
 * RemoveAllBtns can also be called directly.
 */
using UnityEngine;

public class RemoveAdsBtns : MonoBehaviour
{
    public GameObject[] RemoveAllAdsBtns;
    void Awake()
    {
        if(PluginsInitialization.isRemoveAds)
        {
            RemoveAllBtns();
        }
    }

    public void RemoveAllBtns()
    {
        for (int i = 0; i < RemoveAllAdsBtns.Length; i++)
        {
            RemoveAllAdsBtns[i].SetActive(false);
        }
    }
}
