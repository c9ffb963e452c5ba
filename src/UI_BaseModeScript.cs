/*
 * Mirrors the movement state of the character shared through UIBasicScript, read once in Start,
 * and offers empty virtual hooks for HP refresh and UI actions that subclasses can override.
 */
using SolratroAdventure;
using UnityEngine;

public class UI_BaseModeScript : Singleton<UI_BaseModeScript>
{
    [SerializeField]protected CharacterStates.MovementStates movementStates;
    public Character character;

    protected void Start()
    {
        character = Singleton<UIBasicScript>.Instance.character;
    }

    void Update()
    {
        ChangedImage();
    }

    private void ChangedImage()
    {
        if (movementStates != character.MovementState)
        {
            movementStates = character.MovementState;
        }
    }
    public virtual void RefreshShowHPBar() {}
    
    public virtual void UIFunction() {}
    public virtual void UIFunction(string str) { }
}
