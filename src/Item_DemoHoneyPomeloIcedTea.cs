/*
 * Marks itself as a Normal/Other item in Awake and registers with the CharacterItemManager on the
 * same object, keeping the returned ID. Start then prints the index for "D_001".
 */
using SolratroAdventure;
using UnityEngine;

public class Item_DemoHoneyPomeloIcedTea : BaseItem
{
    private void Start()    
    {
        Battlecry();
    }
    private void Update()
    {
        
    }
    private void Battlecry()    
    {
        print(GetIDIndexForString("D_001"));
    }

private void Awake()
    {
        SetComponent();
        ID = GetComponent<CharacterItemManager>().SetItemList(this);
    }

    protected override void SetComponent()
    {
        itemType = ItemType.Normal;
        itemSort = ItemSort.Other;
    }
}
