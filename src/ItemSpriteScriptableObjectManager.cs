/*
 * Singleton that finds item sprites by item ID in an ItemSpriteScriptableObject, loading that
 * asset from Resources when none is assigned. The ID and sprite lists are paired by index.
 * GetSprite returns the first match, or a sprite at an offset from it for items of type Mode. That
 * offset works because AddItemSprite inserts a new entry right after the existing entries with the
 * same ID.
 */
using UnityEngine;

public class ItemSpriteScriptableObjectManager : Singleton<ItemSpriteScriptableObjectManager>
{
    //物品图片列表——临时使用
    public ItemSpriteScriptableObject ItemSpriteScriptable;
    //添加物品图片——临时使用
    [SerializeField]
    private string item_ID;
    [SerializeField]
    private Sprite item_Sprite;


    void Awake()
    {
        // Resolves the asset here, before any lookup in this object reads it.
        ItemSpriteScriptableObjectNullCheck();
    }

    // Update is called once per frame
    void Update()
    {

    }


    //定义方法，根据物品ID返回图片,vaule用于数值型物品
    public Sprite GetSprite(string targetID,int vaule)
    {
        // Linear scan in which the first matching index wins.
        for(int i = 0; i < ItemSpriteScriptable.item_ID.Count; i++)
        {
            if (ItemSpriteScriptable.item_ID[i] == targetID)
            {
                // The same index i reads ItemActionGroupSystem's item_Type, so that array must
                // line up with item_ID at least up to this entry.
                if (Singleton<ItemActionGroupSystem>.Instance.itemActionScriptableObject.item_Type[i] != ItemActionSOType.Mode)
                {
                    return ItemSpriteScriptable.item_Sprite[i];
                }
                else
                {
                    // For Mode items, vaule is an offset from the first match: an ID first found
                    // at index 1 with vaule 2 returns item_Sprite[3].
                    return ItemSpriteScriptable.item_Sprite[i+vaule];
                }
                
                
            }
        }
        // No ID matched.
        return null;
    }

    //SO空值检测
    private void ItemSpriteScriptableObjectNullCheck()
    {
        if (ItemSpriteScriptable == null)
        {
            // Resources.Load combined with as gives null if the asset is missing or has another
            // type.
            ItemSpriteScriptable = Resources.Load("Scriptable/Item/ItemSpriteScriptableObject/ItemSprite") as ItemSpriteScriptableObject;
        }
    }


    //添加物品图片——临时使用
    private void AddItemSprite()
    {
        //检测列表是否为空
        ItemSpriteScriptableObjectNullCheck();

        //假设没名称
        bool _isName = false;

        int number = 0;

        //检测列表名称
        for (number = 0; number < ItemSpriteScriptable.item_ID.Count; number++)
        {
            // The loop leaves number at the first index holding item_ID, or at Count when no entry
            // matches.
            if (item_ID == ItemSpriteScriptable.item_ID[number])
            {
                //有这名称
                _isName = true;
                break;
            }
        }
        //临时
        print(number);
        if (!_isName)
        {
            //添加名称，添加图片
            ItemSpriteScriptable.item_ID.Add(item_ID);
            ItemSpriteScriptable.item_Sprite.Add(item_Sprite);
            print("新名称与数据添加完成");
        }

        else
        {
            // Walks the run of equal IDs that starts at number to find the slot just after it.
            for (int k = number; k < ItemSpriteScriptable.item_ID.Count; k++)
            {

                if (ItemSpriteScriptable.item_ID[k] == item_ID)
                {
                    if (k == ItemSpriteScriptable.item_ID.Count - 1)
                    {
                        print("满足到底条件");
                        // The run reaches the end of the list, so the insert position is Count,
                        // which appends.
                        number = k + 1;
                        break;
                    }
                    else
                    {
                        continue;
                    }


                }
                else
                {
                    print("aa" + number +"  "+ ItemSpriteScriptable.item_ID[k] + "   "+ item_ID);
                    // The first index after the run.
                    number = k ;
                    print("满足没到底条件");
                    break;
                }
            }
            //增加图片
            ItemSpriteScriptable.item_ID.Add(ItemSpriteScriptable.item_ID[ItemSpriteScriptable.item_ID.Count - 1]);
            ItemSpriteScriptable.item_Sprite.Add(ItemSpriteScriptable.item_Sprite[ItemSpriteScriptable.item_Sprite.Count - 1]);

            for (int i = ItemSpriteScriptable.item_ID.Count - 1; i > number; i--)
            {
                ItemSpriteScriptable.item_ID[i] = ItemSpriteScriptable.item_ID[i - 1];
                ItemSpriteScriptable.item_Sprite[i] = ItemSpriteScriptable.item_Sprite[i-1];
            }
            print(number);
            // With IDs [A, B, B, C], adding B gives number 3. Growing makes [A, B, B, C, C], the
            // shift leaves it unchanged, and setting slot 3 gives [A, B, B, B, C].
            ItemSpriteScriptable.item_ID[number] = item_ID;
            ItemSpriteScriptable.item_Sprite[number] = item_Sprite;
            print("已有名称与新数据添加完成");
        }
    }

}
