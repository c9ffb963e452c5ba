/*
 * Holds the sprites used to show weapon numbers in the UI.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SolratroTools/UI/WeaponNumber")]
public class UI_WeaponNumberScriptableObject : ScriptableObject
{
    public Sprite[] numberImage;
}
