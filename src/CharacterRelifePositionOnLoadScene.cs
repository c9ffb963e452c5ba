/*
 * On Start, moves this object to a position saved in three PlayerPrefs floats, if one has been
 * saved.
 */
using UnityEngine;
using DG.Tweening;
using SolratroAdventure;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;


public class CharacterRelifePositionOnLoadScene : MonoBehaviour
{
    #region On Load Character

    [SerializeField] Character character;

    // Start is called before the first frame update
    void Start()
    {
        if (character == null) character = this.GetComponent<Character>();


        // A missing key reads as 0, so the X key doubles as the flag: an X of exactly 0 counts as
        // no saved position and the object keeps its scene position.
        if(PlayerPrefs.GetFloat("SceneRelifePositionX") != 0)
        {
            this.transform.position = new Vector3(PlayerPrefs.GetFloat("SceneRelifePositionX"), PlayerPrefs.GetFloat("SceneRelifePositionY"), PlayerPrefs.GetFloat("SceneRelifePositionZ"));
        }
    }

    #endregion

}
