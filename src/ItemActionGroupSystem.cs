/*
 * Holds the player's item records in a ScriptableObject as parallel arrays (item_ID, item_Name,
 * item_Vaule, item_Type, _isShowItem, _isCollection) that share one index per item. Lookups scan
 * item_ID linearly, and most setters write into those arrays and then call SaveDataButton to
 * persist the whole object. Pickups enter through ItemFunction, which routes "D" IDs to per-item
 * handlers; these mark the item collected, bump its counter and may raise the character's health.
 * Start takes the data and the character from other singletons, then applies passive effects 0.3
 * seconds later, and only in TestMode.
 */
using UnityEngine;
using System.Collections;
using SolratroAdventure;

public class ItemActionGroupSystem : Singleton<ItemActionGroupSystem>
{
    /// <summary>
    /// 应用场景后的资源
    /// </summary>
    public ItemActionScriptableObject itemActionScriptableObject;

    /// <summary>
    /// 客户端的资源
    /// </summary>
    public Character character;

    /// <summary>
    /// 测试状态
    /// </summary>
    public bool TestMode;

    void Start()
    {
        // Start overwrites any Inspector value of both fields with the instances held by these
        // singletons, so methods called before Start do not see them.
        itemActionScriptableObject = Singleton<InitializationScenesScript>.Instance.PlayerData_Item_ScriptableObject;
        character = Singleton<UIBasicScript>.Instance.character;
        // The passives run 0.3 seconds after Start instead of inside it. PassivityFunctionOnStart
        // does nothing unless TestMode is set.
        SolratroToolsAwait.Wait(0.3f, () => { PassivityFunctionOnStart(); });
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 如果是第一个场景，那么应该使用这个，方便启动的时候就执行它，不用走触发器，后期查出原因在修改
    /// </summary>
    public void PassivityFunctionOnStart()
    {
        if (TestMode)
        {
            PassivityItemFunctionD_001();
            PassivityItemFunctionD_002_To_D_007();
        }

    }
    public void SaveDataButton()
    {
        // Any exception from the save is caught and only logged, so callers never learn whether
        // persisting succeeded.
        try
        {
            Singleton<SaveData>.Instance.GameSaveItemDate(itemActionScriptableObject);
            print("存储数据完毕");
        }
        catch
        {
            print("存储数据异常");
        }
    }
    public void SelectDataForName(string value)
    {

        // The first entry whose name matches is logged and the search stops; nothing is returned
        // to the caller.
        for (int i = 0; i < itemActionScriptableObject.item_Name.Length; i++)
        {
            if (itemActionScriptableObject.item_Name[i] == value)
            {
                print("查找结果" + "\nID：" + itemActionScriptableObject.item_ID[i] + "\n名称：" + itemActionScriptableObject.item_Name[i] + "\n数值：" + itemActionScriptableObject.item_Vaule[i] + "\n模式：" + itemActionScriptableObject.item_Type[i]);
                return;
            }
        }
        print("查无结果");
    }
    /// <summary>
    /// 新游戏后所有道具重置成-1
    /// </summary>
    public void AllItemVauleDefault()
    {
        // Values change in memory only; nothing here calls SaveDataButton, so the reset persists
        // only on a later save.
        for (int i = 0; i < itemActionScriptableObject.item_Vaule.Length; i++)
        {
            itemActionScriptableObject.item_Vaule[i] = -1;
        }
    }
    public int SelectDataForIDGetIndex(string itemID)
    {

        // Returns the index of the first matching ID, or -1. ItemCollects and the pickup handlers
        // use this result directly as an array index.
        for (int i = 0; i < itemActionScriptableObject.item_ID.Length; i++)
        {
            if (itemActionScriptableObject.item_ID[i] == itemID)
            {
                print("查找结果" + "\nID：" + itemActionScriptableObject.item_ID[i] + "\n名称：" + itemActionScriptableObject.item_Name[i] + "\n数值：" + itemActionScriptableObject.item_Vaule[i] + "\n模式：" + itemActionScriptableObject.item_Type[i]);
                return i;
            }
        }
        return -1;
    }
    public void UpdateVauleForIDGetIndex(string itemID, int value)
    {

        // Unlike the lookups, this does not stop at the first match. Every entry with this ID gets
        // the value, and each match triggers a full save.
        for (int i = 0; i < itemActionScriptableObject.item_ID.Length; i++)
        {
            if (itemActionScriptableObject.item_ID[i] == itemID)
            {
                print("查找结果" + "\nID：" + itemActionScriptableObject.item_ID[i] + "\n名称：" + itemActionScriptableObject.item_Name[i] + "\n数值：" + itemActionScriptableObject.item_Vaule[i] + "\n模式：" + itemActionScriptableObject.item_Type[i]);
                itemActionScriptableObject.item_Vaule[i] = value;
                SaveDataButton();
            }
        }

    }
    public void UpdateShowItemForIDGetIndex(string itemID, bool value)
    {

        for (int i = 0; i < itemActionScriptableObject.item_ID.Length; i++)
        {
            if (itemActionScriptableObject.item_ID[i] == itemID)
            {
                print("查找结果" + "\nID：" + itemActionScriptableObject.item_ID[i] + "\n名称：" + itemActionScriptableObject.item_Name[i] + "\n数值：" + itemActionScriptableObject.item_Vaule[i] + "\n模式：" + itemActionScriptableObject.item_Type[i]);
                itemActionScriptableObject._isShowItem[i] = value;
                SaveDataButton();
            }
        }

    }
    public bool SelectShowItemForIDGetIndex(string itemID)
    {

        for (int i = 0; i < itemActionScriptableObject.item_ID.Length; i++)
        {
            if (itemActionScriptableObject.item_ID[i] == itemID)
            {
                print("查找结果" + "\nID：" + itemActionScriptableObject.item_ID[i] + "\n名称：" + itemActionScriptableObject.item_Name[i] + "\n数值：" + itemActionScriptableObject.item_Vaule[i] + "\n模式：" + itemActionScriptableObject.item_Type[i]);
                return itemActionScriptableObject._isShowItem[i];
            }
        }
        // An unknown ID reads as hidden.
        return false;
    }
    public int SelectDataForIDGetValue(string itemID)
    {

        for (int i = 0; i < itemActionScriptableObject.item_ID.Length; i++)
        {
            if (itemActionScriptableObject.item_ID[i] == itemID)
            {
                // A missing ID also yields -1, so callers cannot tell it apart from an item reset
                // to -1.
                return itemActionScriptableObject.item_Vaule[i];
            }
        }
        return -1;
    }
    public void SelectDataForIDSetValue(string itemID, int vaule)
    {
        // Writes every matching entry but never saves; callers must call SaveDataButton to
        // persist.
        for (int i = 0; i < itemActionScriptableObject.item_ID.Length; i++)
        {
            if (itemActionScriptableObject.item_ID[i] == itemID)
            {
                itemActionScriptableObject.item_Vaule[i] = vaule;
            }
        }

    }

    /// <summary>
    /// 标记道具为已收集并显示
    /// </summary>
    public void ItemCollects(string itemID)
    {
        // Both flags are set in memory only, each through its own lookup; the pickup handlers save
        // afterwards.
        itemActionScriptableObject._isCollection[SelectDataForIDGetIndex(itemID)] = true;
        itemActionScriptableObject._isShowItem[SelectDataForIDGetIndex(itemID)] = true;
    }
    /// <summary>
    /// 扫描道具功能
    /// </summary>
    /// <param name="itemID"></param>
    /// <param name="character"></param>
    public void ItemFunction(string itemID, SolratroAdventure.Character character)
    {

        // The length check keeps an empty ID from being indexed. IDs not starting with 'D' are
        // ignored.
        if (itemID.Length > 0 && itemID[0] == 'D')
        {
            print("第一个道具");
            ItemFunctionD(itemID, character);
        }
    }
    public void ItemFunctionD(string itemID, SolratroAdventure.Character character)
    {
        // D IDs without a case fall to default and do nothing. D_008 runs as a coroutine, so its
        // save happens only after the coroutine resumes.
        switch (itemID)
        {
            case "D_001":
                ItemFunctionD_001(itemID, character);
                break;
            case "D_002":
                ItemFunctionD_002_To_D_007(itemID, character);
                break;
            case "D_003":
                ItemFunctionD_002_To_D_007(itemID, character);
                break;
            case "D_004":
                ItemFunctionD_002_To_D_007(itemID, character);
                break;
            case "D_005":
                ItemFunctionD_002_To_D_007(itemID, character);
                break;
            case "D_006":
                ItemFunctionD_002_To_D_007(itemID, character);
                break;
            case "D_007":
                ItemFunctionD_002_To_D_007(itemID, character);
                break;
            case "D_008":
                StartCoroutine(ItemFunctionD_008(itemID, character));
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// 启动“蜂蜜柚子茶”的收集逻辑
    /// </summary>
    public void ItemFunctionD_001(string itemID, SolratroAdventure.Character character)
    {
        ItemCollects(itemID);

        // A new-game value of -1 jumps by 2 to 1, and any other value rises by 1. So a first
        // pickup reads 1 whether the item started at -1 or at 0, and a third pickup reads 3.
        if (itemActionScriptableObject.item_Vaule[SelectDataForIDGetIndex(itemID)] == -1)
        {
            itemActionScriptableObject.item_Vaule[SelectDataForIDGetIndex(itemID)] += 2;
        }
        else
        {
            itemActionScriptableObject.item_Vaule[SelectDataForIDGetIndex(itemID)] += 1;
        }

        print("当前蜂蜜柚子茶(测试)的持有数量为：" + itemActionScriptableObject.item_Vaule[SelectDataForIDGetIndex(itemID)]);
        // Every third unit (values 3, 6, 9, ...) grants the bonus. MaxHealthPoint and HealthPoint
        // are each raised by 1 only while below 10, checked separately; for example, max 9 and HP
        // 9 become 10 and 10.
        if (itemActionScriptableObject.item_Vaule[SelectDataForIDGetIndex(itemID)] % 3 == 0)
        {
            if (character.MaxHealthPoint < 10)
            {
                character.MaxHealthPoint += 1;
            }
            if (character.HealthPoint < 10)
            {
                character.HealthPoint += 1;
            }
            Singleton<UI_BaseModeScript>.Instance.RefreshShowHPBar();
        }
        SaveDataButton();
    }
    /// <summary>
    /// An uncollected value, 0 or the -1 of a new game, becomes 1.
    /// </summary>
    public void ItemFunctionD_002_To_D_007(string itemID, SolratroAdventure.Character character)
    {
        ItemCollects(itemID);

        if (itemActionScriptableObject.item_Vaule[SelectDataForIDGetIndex(itemID)] <= 0)
        {
            itemActionScriptableObject.item_Vaule[SelectDataForIDGetIndex(itemID)] = 1;
        }

        SaveDataButton();
    }
    public IEnumerator ItemFunctionD_008(string itemID, SolratroAdventure.Character character)
    {
        ItemCollects(itemID);


        // Uses the same counting rule as D_001 (-1 becomes 1, anything else rises by 1) but has no
        // health effect. The value is written before the yield, and SaveDataButton runs only if
        // the coroutine is resumed after it.
        int indexVaule = itemActionScriptableObject.item_Vaule[SelectDataForIDGetIndex(itemID)];
        if (indexVaule == -1)
        {
            yield return itemActionScriptableObject.item_Vaule[SelectDataForIDGetIndex(itemID)] = indexVaule + 2;
        }
        else
        {
            yield return itemActionScriptableObject.item_Vaule[SelectDataForIDGetIndex(itemID)] = indexVaule + 1;
        }
        SaveDataButton();

    }
    /// <summary>
    /// 启动“蜂蜜柚子茶”的被动效果，进场景执行一次
    /// </summary>
    public void PassivityItemFunctionD_001()
    {
        // Integer division: a value of 7 adds 7/3 = 2, and the bonus is capped at 5 from a value
        // of 15 upward; -1 adds 0. Each call adds on top of the current maximum, and HP is then
        // refilled to that maximum.
        character.MaxHealthPoint = character.MaxHealthPoint + Mathf.Min(5, itemActionScriptableObject.item_Vaule[SelectDataForIDGetIndex("D_001")] / 3);
        character.HealthPoint = character.MaxHealthPoint;
        Singleton<UI_BaseModeScript>.Instance.RefreshShowHPBar();
    }


    /// <summary>
    /// 如果列表里刚好是1或以上，启动它们
    /// </summary>
    public void PassivityItemFunctionD_002_To_D_007()
    {
        print("当前述职：");
        // Checks D_002 to D_007; a missing ID reads -1 and is skipped.
        for (int i = 2; i <= 7; i++)
        {
            // Each item with a positive count has its card shown by passing the same ID to
            // UI_TestDemo1Script.UIFunction.
            if (SelectDataForIDGetValue("D_00" + i) > 0)
            {
                print("执行方法了显示卡片");
                Singleton<UI_TestDemo1Script>.Instance.UIFunction("D_00" + i);
            }
        }
    }

}
