/*
 * Lists main-weapon and sub-weapon objects in two separate arrays.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SolratroTools/Item/WeaponListSO")]

public class ItemWeaponListObjScriptableObject : ScriptableObject
{
    [SerializeField]
    public GameObject[] MainWeapon;

    [SerializeField]
    public GameObject[] SubWeapon;
}
