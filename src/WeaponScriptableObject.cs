/*
 * Lists main and sub weapon objects in two arrays.
 */
using UnityEngine;

[CreateAssetMenu(menuName ="SolratroTools/Weapon/WeaponSystem")]
public class WeaponScriptableObject : ScriptableObject
{
    public GameObject[] weaponScriptableObject;
    public GameObject[] subWeaponScriptableObject;

}
