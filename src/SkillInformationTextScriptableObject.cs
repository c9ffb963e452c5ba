/*
 * Holds skill description texts alongside a separate list of skill IDs.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "SolratroTools/Skill/InformationSO")]
public class SkillInformationTextScriptableObject : ScriptableObject
{
    public List<string> skillTextInformation;
    public List<string> skillTextID;
}
