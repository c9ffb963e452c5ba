/*
 * Describes an item's attack: its state and type, a multiplier and an added attack value, base
 * damage, and two damage flags.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SolratroTools/Item/ItemSO")]

public class ItemScriptableObject : ScriptableObject
{
    public AttackState attackState;
    public AttackType attackType;
    public float multiplicationAttackValue;
    public int additionAttackValue;
    public int baseDamage;
    public bool keepDamage = false;
    public bool ignoreInvincible = false;

}
