/*
 * Marks itself Addition/Attack in Awake, then registers with the same object's
 * CharacterItemManager, keeping the returned ID.
 */
using UnityEngine;

public class Item_TestItem : BaseItem
{
    protected override void SetComponent()
    {
        itemType = ItemType.Addition;
        itemSort = ItemSort.Attack;
    }
    private void Awake()
    {
        SetComponent();
        ID = GetComponent<CharacterItemManager>().SetItemList(this);
    }
}
