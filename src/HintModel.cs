/*
 * Keeps the hint box and cash box with their texts, for other code to show hints and earned cash.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintModel : GameElements
{
    [Header("Hint Box to Display Hints")]
    public GameObject HintBox;
    [Header("Text to Show the Hints")]
    public Text hintText;

    [Header("Cash Box to Display Hints")]
    public GameObject CashBox;
    [Header("Text to Show the Cash Earned")]
    public Text CashBoxText;
}
