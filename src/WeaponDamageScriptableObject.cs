/*
 * Holds a weapon's damage values, plus flags for keeping damage and ignoring invincibility.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SolratroTools/Weapon/WeaponDamageSO")]

public class WeaponDamageScriptableObject : ScriptableObject
{
    //武器伤害
    public int multiplicationDamage;
    public int baseDamage;
    //无视防御/无视无敌
    public bool keepDamage;
    public bool ignoreInvincible;
}
