using SolratroAdventure;
using UnityEngine;

/// <summary>
/// Mop pickup: keeps the mop's state when it is dropped (ItemManager) and gives it back to the
/// mop when it is picked up again.
/// </summary>
public class MopItemScript : ItemScript
{
    [SerializeField] public MopState mopState;

    public override void GetItem(GameObject character)
    {
        base.GetItem(character);
        Singleton<ItemManager>.Instance.SetWeaponMopState(character.GetComponent<Character>(), mopState);
    }
}
