/*
 * Groups the six model components that other scripts reach through game.model.
 */
using UnityEngine;

public class Model : GameElements
{
    public GeneralModel general;
    public UIModel ui;
    public LevelModel level;
    public SoundModel sounds;
    public HintModel hints;
    public TransformationModel transformation;
}
