/*
 * Keeps a character's equipped items in per-category lists and turns them into attack damage
 * bonuses. SetItemList routes an item by sort and type and returns the new list count.
 * RemoveItemList takes the same object back out, and the two damage methods sum bonuses over the
 * attack lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterItemManager : MonoBehaviour
{
    public List<Component> itemComponent;
    public List<BaseItem> attackItem_state;
    public List<BaseItem> attackItem_type;
    public List<BaseItem> attackItem_multiplication;
    public List<BaseItem> attackItem_addition;
    public List<BaseItem> defendItem_state;
    public List<BaseItem> defendItem_type;
    public List<BaseItem> defendItem_multiplication;
    public List<BaseItem> defendItem_addition;

    public List<BaseItem> normalItem;
    [SerializeField] BaseItem _TestBaseItem;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Defend items, and sorts not listed here, return 0 and are not stored.
    /// </summary>
    public int SetItemList(BaseItem baseItem)
    {
        switch (baseItem.itemSort)
        {
            case ItemSort.Attack:
                return SetSortAttackList(baseItem);
            case ItemSort.Defend:
                return 0;
            case ItemSort.Other:
                return SetNormalItemList(baseItem);

        }
        return 0;
    }
    int SetNormalItemList(BaseItem baseItem)
    {
        normalItem.Add(baseItem);
        return normalItem.Count;
    }
    /// <summary>
    /// Returns the count after adding, so a third multiplication item returns 3. Types other than
    /// Multiplication and Addition return 0 and are not stored.
    /// </summary>
    int SetSortAttackList(BaseItem baseItem)
    {
        switch (baseItem.itemType)
        {
            case ItemType.Multiplication:
                attackItem_multiplication.Add(baseItem);
                return attackItem_multiplication.Count;
            case ItemType.Addition:
                attackItem_addition.Add(baseItem);
                return attackItem_addition.Count;
        }
        return 0;
    }
    /// <summary>
    /// Only Attack items are removed; Other items stay in normalItem.
    /// </summary>
    public void RemoveItemList(BaseItem baseItem)
    {
        switch (baseItem.itemSort)
        {
            
            case ItemSort.Attack:
                RemoveSortAttackList(baseItem);
                break;
           
        }
    }
    /// <summary>
    /// Removes the item itself: its ID is the list's count when it entered (1-based) and goes stale
    /// once an earlier item leaves.
    /// </summary>
    void RemoveSortAttackList(BaseItem baseItem)
    {
        switch (baseItem.itemType)
        {
            case ItemType.Multiplication:
                attackItem_multiplication.Remove(baseItem);
                break;
            case ItemType.Addition:
                attackItem_addition.Remove(baseItem);
                break;
        }
    }
    void RemoveItemList(int componentGroup, int id)
    {

    }
    //加算模式须有顺序写
    public int AttackMultiplicationDamageCount(int baseDamage)
    { 
        int attackDamage=0;
        for (int i = 0; i < attackItem_multiplication.Count;i++)
        {
            attackDamage += ((int)(baseDamage * attackItem_multiplication[i].itemScriptableObject.multiplicationAttackValue));
        }
        return attackDamage;
    }
    /// <summary>
    /// Adds each item's flat additionAttackValue, so baseDamage does not affect the result.
    /// </summary>
    public int AttackAdditionDamageCount(int baseDamage)
    {
        int attackDamage = 0;
        for (int i = 0; i < attackItem_addition.Count; i++)
        {
            
            attackDamage += (attackItem_addition[i].itemScriptableObject.additionAttackValue);
        }
        print("复杂模式执行了");
        return attackDamage;
    }
    public void TestAddItem()
    {
        // Adds the inspector test item straight to the addition list, bypassing SetItemList.
        attackItem_addition.Add(_TestBaseItem);
    }
}
