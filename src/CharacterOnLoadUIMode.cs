/*
 * Registers this object's Character component with the UIBasicScript singleton, in the slot for
 * the player chosen in the Inspector (1P to 4P).
 */
using UnityEngine;
using DG.Tweening;
using SolratroAdventure;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;


public class CharacterOnLoadUIMode : MonoBehaviour
{
    #region On Load Character

    [SerializeField] WhichPlayer whichPlayer;

    /// <summary>
    /// Awake runs before any Start on scene load, so UIBasicScript already holds the reference when
    /// other scripts start.
    /// </summary>
    void Awake()
    {
        OnLoadCharacterUI();
    }

    public void OnLoadCharacterUI()
    {
        // If the object has no Character component, the chosen slot is set to null; a WhichPlayer
        // value outside _1P to _4P assigns nothing.
        switch (whichPlayer)
        {
            case WhichPlayer._1P: 
                Singleton<UIBasicScript>.Instance.character = this.GetComponent<SolratroAdventure.Character>();
                break;
            case WhichPlayer._2P: 
                Singleton<UIBasicScript>.Instance.character2P = this.GetComponent<SolratroAdventure.Character>();
                break;
            case WhichPlayer._3P: 
                Singleton<UIBasicScript>.Instance.character3P = this.GetComponent<SolratroAdventure.Character>();
                break;
            case WhichPlayer._4P: 
                Singleton<UIBasicScript>.Instance.character4P = this.GetComponent<SolratroAdventure.Character>();
                break;
            default:
                break;
        }
        
    }

    #endregion

}
