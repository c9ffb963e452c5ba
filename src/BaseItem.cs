/*
 * Base component for items. It holds the item's sort, type, data asset and ID, and gives
 * subclasses empty virtual hooks to override.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterItemManager))]
public class BaseItem : MonoBehaviour
{
    public ItemType itemType;
    public ItemSort itemSort;
    
    public ItemScriptableObject itemScriptableObject;
     public int ID;
    protected virtual void SetComponent()
    {
    }
    protected virtual void RemoveComponent()
    {
    }
    protected virtual void ItemManagerAddList()
    {

    }
    
    /// <summary>
    /// Linear search of the shared item_ID array that returns the first matching index, or -1 when
    /// the ID is absent or the array is empty.
    /// </summary>
    protected virtual int GetIDIndexForString(string itemID)
    {
        for(int i = 0; i < Singleton<InitializationScenesScript>.Instance.PlayerData_Item_ScriptableObject.item_ID.Length; i++)
        {
            if(Singleton<InitializationScenesScript>.Instance.PlayerData_Item_ScriptableObject.item_ID[i] == itemID)
            {
                return i;
            }
        }
        return -1;
    }
}
