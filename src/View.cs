using UnityEngine;

/// <summary>
/// Scene objects the controllers drive, reached as game.view: the children of level are the levels
/// in level order.
/// </summary>
public class View : GameElements
{
    public GameObject level;
}
