/*
 * Holds an array of weapon description texts.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "SolratroTools/Weapon/InformationSO")]

public class WeaponInformationTextScriptableObject : ScriptableObject
{
    public string[] weaponTextInformation;
}
