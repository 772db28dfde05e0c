/*
 * Runs a cooldown on a missile button. ButtonDisabled makes it non-interactable, empties WaitImage
 * and plays a sound. A coroutine then adds wait to the fill every 0.05 s until it reaches 1 and
 * re-enables the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissileButton : GameElements
{
    public Image WaitImage;
    /// <summary>
    /// With the default of 0.01, the fill takes 100 steps, about 5 s.
    /// </summary>
    public float wait = 0.01f;
    /// <summary>
    /// Enabling the object also starts a fill run, continuing from the current fill amount.
    /// </summary>
    private void OnEnable()
    {
        StartCoroutine("ButtonEnablingWait");
    }


    public void ButtonDisabled()
    {
        GetComponent<Button>().interactable = false;
        WaitImage.fillAmount = 0;
        game.controller.sound.OtherSource2();
        StartCoroutine("ButtonEnablingWait");
    }

    public void ButtonEnabled()
    {
        GetComponent<Button>().interactable = true;
    }

    IEnumerator ButtonEnablingWait()
    {
        yield return new WaitForSeconds(0.05f);

        WaitImage.fillAmount += wait;
        if (WaitImage.fillAmount < 1)
        {
            StartCoroutine("ButtonEnablingWait");
        }
        else
        {
            ButtonEnabled();
        }
    }


}
