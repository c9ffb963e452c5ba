/*
 * Small contracts between characters and other components: reacting to being hurt, gaining and
 * losing a detected target with an alert-mode query, reading or assigning a target, and getting or
 * setting a weapon name.
 */
using UnityEngine;

public interface ICharacterHurt
{
    void CharacterHurt();
}

public interface IFindTarget
{
    void GetTarget(GameObject gameObject);
    void LostTarget(GameObject gameObject);
    bool GetAlertMode();
}

public interface IGetCharacterTarget
{
    GameObject GetCharacterTarget();
}

public interface ISetCharacterTarget
{
    void SetCharacterTarget(GameObject target);
}

public interface IWeaponUseName
{
    string GetWeaponName();
    void SetWeaponName(string weaponName);
}
