/*
 * Gives each icon a randomly picked sprite once a second: ChangeRandomIcons starts ChangeIcons by
 * name, and each pass restarts itself by that same name after its one-second wait, so
 * StopChangingIcons can end the cycle by name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cross-promotion icons: while shown, each icon gets a random sprite every second.
/// </summary>
public class AllGameIcons : MonoBehaviour
{
    public static AllGameIcons instance;
    public Image[] icons;
    public Sprite[] sprites;

    void Awake()
    {
        instance = this;
    }

    public void ChangeRandomIcons()
    {
        StartCoroutine("ChangeIcons");
    }

    public void StopChangingIcons()
    {
        StopCoroutine("ChangeIcons");
    }

    IEnumerator ChangeIcons()
    {
        for (int i = 0; i < icons.Length; i++)
        {
            icons[i].sprite = sprites[Random.Range(0, sprites.Length)];
        }
        yield return new WaitForSeconds(1f);
        StartCoroutine("ChangeIcons");
    }
}
