/*
 * Gives subclasses a game property that searches the scene on every read.
 */
using UnityEngine;

public class GameElements : MonoBehaviour
{
    
    public Game game
    {
        get
        {
            return FindObjectOfType<Game>();
        }

    }
}
