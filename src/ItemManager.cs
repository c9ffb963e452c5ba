/*
 * Spawns a pickup for the weapon a character drops in chapter 1. It takes the name of the main or
 * sub weapon and maps it to a prefab from a chapter weapon list, which is loaded lazily from
 * Resources. It then instantiates the prefab at the character and copies the weapon's durability
 * onto the pickup's "ItemTrigger" child, plus its MopState when the weapon is the mop.
 * SetWeaponDurability and SetWeaponMopState write values back onto an equipped weapon.
 */
using UnityEngine;
using SolratroAdventure;

public class ItemManager : Singleton<ItemManager>
{
    /// <summary>
    /// Only slot 0 is used, for the chapter-1 list; it starts empty and
    /// LoadWeaponScriptableChapter_1 fills it on first need.
    /// </summary>
    [SerializeField] private ItemWeaponListObjScriptableObject[] itemWeaponListObjScriptableObject=new ItemWeaponListObjScriptableObject[20];

    /// <summary>
    /// 根据章节生成新的武器替换道具
    /// </summary>
    /// <param name="charater">角色</param>
    /// <param name="WeaponType">主武器/副武器</param>
    public void CreateNewItemChapter_1(Character charater, int WeaponType)
    {

        string weaponName = "";
        // WeaponType 1 reads the main weapon and 2 the sub weapon. Any other value, or an
        // exception while reading, leaves the name as "", which maps to no prefab, so nothing
        // spawns.
        try
        {
            switch (WeaponType)
            {
                case 1:
                    weaponName = charater.MainWeapon.name;
                    break;
                case 2:
                    weaponName = charater.SubWeapon.name;
                    break;
            }

        }
        catch
        {
            print("获取的武器名称异常");
        }
        // The list loads on first use. If Resources.Load or the cast yields null, the slot stays
        // null and the next call tries again.
        if (itemWeaponListObjScriptableObject[0] == null)
        {
            LoadWeaponScriptableChapter_1();
        }

        GameObject newWeapon = SelectItemChapter_1(weaponName);

        // Names that map to null, such as "Baguette", and unknown names spawn nothing.
        if (newWeapon != null)
        {
            GameObject newWeaponItem = Instantiate(newWeapon, charater.transform.position, Quaternion.identity);
            // The mop state is copied first. Durability is then read from the equipped weapon of
            // the same type and written to the pickup, and TriggerEnableSet runs only after the
            // durability is in place.
            ItemSetOther(charater, newWeaponItem, weaponName);
            SolratroCharacter solratroCharacter = charater.GetComponent<SolratroCharacter>();
            int Durability = 0;
            switch (WeaponType)
            {
                case 1:
                    Durability=solratroCharacter.MainWeapon.GetComponent<BaseWeaponScript>().Durability;
                    break;
                case 2:
                    Durability = solratroCharacter.SubWeapon.GetComponent<BaseWeaponScript>().Durability;
                    break;
            }
                newWeaponItem.transform.Find("ItemTrigger").GetComponent<ItemScript>().ItemDurability = Durability;
            newWeaponItem.transform.Find("ItemTrigger").GetComponent<ItemScript>().TriggerEnableSet();


        }
    }
    public void SetWeaponDurability(Character charater, int Durability_,int MaxDurability_, int WeaponType)
    {
        SolratroCharacter solratroCharacter = charater.GetComponent<SolratroCharacter>();
        // Only WeaponType 1 or 2 changes anything; other values only log.
        switch (WeaponType)
        {
            case 1:
                solratroCharacter.MainWeapon.GetComponent<BaseWeaponScript>().Durability = Durability_;
                solratroCharacter.MainWeapon.GetComponent<BaseWeaponScript>().MaxDurability = MaxDurability_;
                break;
            case 2:
                solratroCharacter.SubWeapon.GetComponent<BaseWeaponScript>().Durability = Durability_;
                solratroCharacter.SubWeapon.GetComponent<BaseWeaponScript>().MaxDurability = MaxDurability_;
                break;
        }
        print("设置耐久度");
    }
   
    private GameObject SelectItemChapter_1(string weaponName)
    {
        // Case labels must match the weapon GameObject names exactly as written. Main weapons map
        // to MainWeapon[0..4] and the two cups to SubWeapon[0..1] of the chapter-1 list.
        switch (weaponName)
        {
            case "Baguette":
                return null;
            case "Keyboard":
                return itemWeaponListObjScriptableObject[0].MainWeapon[0];
            case "Unbrella":
                return itemWeaponListObjScriptableObject[0].MainWeapon[1];
            case "Mop":
                return itemWeaponListObjScriptableObject[0].MainWeapon[2];
            case "Pan":
                return itemWeaponListObjScriptableObject[0].MainWeapon[3];
            case "Pencill":
                return itemWeaponListObjScriptableObject[0].MainWeapon[4];
            case "Cup":
                return itemWeaponListObjScriptableObject[0].SubWeapon[0];
            case "CoffeeCup":
                return itemWeaponListObjScriptableObject[0].SubWeapon[1];

            default:
                return null;
        }
    }

    /// <summary>
    /// 单独武器设置时的特殊生成内容
    /// </summary>
    private void ItemSetOther(Character charater, GameObject newWeaponItem, string weaponName)
    {
        // Only the mop carries extra state onto its pickup.
        if (weaponName == "Mop")
        {
            SetItemMopState(charater, newWeaponItem);
        }
    }


    void Awake()
    {
    }
    private void LoadWeaponScriptableChapter_1()
    {
        // The path is relative to a Resources folder. "as" yields null instead of throwing when
        // the asset has another type.
        itemWeaponListObjScriptableObject[0] = Resources.Load("Scriptable/Item/Weapon/Chapter_1/Chapter_1_WeaponItemList") as ItemWeaponListObjScriptableObject;
    }


    #region (第一章)拖把特殊:保存上一次的状态(Unequip方法里面保存，在Equip方法里面复原)
    private void SetItemMopState(Character charater, GameObject newWeaponItem)
    {
        // Reads MopState from the character's current main weapon, so it must run while the mop is
        // still equipped as the main weapon.
        SolratroCharacter CharacterTemporary = charater.GetComponent<SolratroCharacter>();
        print(CharacterTemporary.MainWeapon.gameObject.GetComponent<MopWeaponScript>().MopState);
        newWeaponItem.transform.Find("ItemTrigger").GetComponent<MopItemScript>().mopState= CharacterTemporary.MainWeapon.gameObject.GetComponent<MopWeaponScript>().MopState;
    }

    public void SetWeaponMopState(Character charater, MopState mopState)
    {
        // Writes to the main weapon's MopWeaponScript, so the mop must be equipped as the main
        // weapon.
        charater.GetComponent<SolratroCharacter>().MainWeapon.GetComponent<MopWeaponScript>().MopState = mopState;
        
    }
    #endregion
}
