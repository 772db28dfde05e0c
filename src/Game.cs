/*
 * Groups the model, view and controller that components reach through it.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
    public Model model;
    public View view;
    public Controller controller;
}
