/*
 * Holds an array of information texts for the UI.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SolratroTools/UI/InformationSO")]
public class UI_InformationTextScriptableObject : ScriptableObject
{
    public string[] uiTextInformation;
}
