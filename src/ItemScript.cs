using SolratroAdventure;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Something the player can use while standing at it (the trigger collider on this object):
/// entering sets Character.itemScript and shows the key icon, leaving clears them, and the Use key
/// then calls GetItem through the character. Subclasses override GetItem; this base is the weapon
/// pickup (the "ItemTrigger" child of a dropped or placed weapon), which equips its weapon with its
/// durability and removes the pickup. With an item ID set it is an item pickup instead (honey pomelo
/// tea, a key card, a coin): Use runs the item through ItemActionGroupSystem.ItemFunction, marks the
/// pickup taken under its PlayerPrefs key and removes it; a pickup found taken on Start is removed
/// at once, until the test reset clears its key.
/// </summary>
public class ItemScript : MonoBehaviour
{
    [SerializeField] protected GameObject _itemTakeKeyIcon;

    [SerializeField] protected ActionIconcTypeScript actionIconcTypeScript;

    /// <summary>
    /// True for talk triggers: the character then skips the pickup pose.
    /// </summary>
    [SerializeField] private bool _talkTrigger;

    /// <summary>
    /// 1 main weapon, 2 sub weapon, as in ItemManager.
    /// </summary>
    [Header("--------------武器道具--------------------")]
    [SerializeField] private int _weaponType = 1;

    /// <summary>
    /// Index of the weapon in the character's weapon lists (AddMainAttackEvent/AddSubAttackEvent).
    /// </summary>
    [SerializeField] private int _weaponTypeNumber;

    [SerializeField] private int _itemDurability;

    /// <summary>
    /// The item's ID in the item table ("D_001" tea, "D_002".."D_007" key cards, "D_008" coin);
    /// empty for the weapon pickup.
    /// </summary>
    [Header("--------------收集道具--------------------")]
    [SerializeField] private string _itemID;

    /// <summary>
    /// The PlayerPrefs key that marks this pickup taken ("蜂蜜柚子茶1号", "测试场地金币0号",
    /// "测试红色门禁卡1号"); any text but "" counts as taken.
    /// </summary>
    [SerializeField] private string _itemSaveKey;

    public UnityAction AddFunction;

    public bool TalkTrigger
    {
        get => _talkTrigger;
    }

    public int ItemDurability
    {
        set => _itemDurability = value;
    }

    private void Start()
    {
        if (!string.IsNullOrEmpty(_itemID) && PlayerPrefs.GetString(_itemSaveKey) != "")
        {
            Destroy(transform.parent.gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (CharacterModeCheck(collision))
        {
            collision.GetComponent<Character>().itemScript = this;
            _itemTakeKeyIcon.SetActive(true);
            if (actionIconcTypeScript != null)
            {
                actionIconcTypeScript.SwitchIcon();
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        BaseExit2D(collision);
    }

    /// <summary>
    /// Only the body collider of the player character counts (the object holding its
    /// CharacterController and Character); its hurt and weapon boxes and the enemies do not.
    /// </summary>
    protected bool CharacterModeCheck(Collider2D collision)
    {
        return collision.GetComponent<SolratroAdventure.CharacterController>() != null;
    }

    /// <summary>
    /// Hides the key icon and clears the character's item, unless it already stands at another one.
    /// </summary>
    protected void BaseExit2D(Collider2D collision)
    {
        if (CharacterModeCheck(collision))
        {
            Character character = collision.GetComponent<Character>();
            if (character.itemScript == this)
            {
                character.itemScript = null;
            }
            _itemTakeKeyIcon.SetActive(false);
        }
    }

    /// <summary>
    /// Turns the trigger on; a dropped pickup gets its durability first (ItemManager).
    /// </summary>
    public void TriggerEnableSet()
    {
        GetComponent<Collider2D>().enabled = true;
    }

    /// <summary>
    /// Item pickup: runs the item's function on the character, marks the pickup taken and removes it.
    /// Weapon pickup: drops the weapon held in the same slot as a pickup, equips this one with the
    /// stored durability and removes the pickup object (this trigger's parent).
    /// </summary>
    public virtual void GetItem(GameObject character)
    {
        Character characterScript = character.GetComponent<Character>();
        if (!string.IsNullOrEmpty(_itemID))
        {
            Singleton<ItemActionGroupSystem>.Instance.ItemFunction(_itemID, characterScript);
            PlayerPrefs.SetString(_itemSaveKey, _itemID);
            Destroy(transform.parent.gameObject);
            return;
        }
        Singleton<ItemManager>.Instance.CreateNewItemChapter_1(characterScript, _weaponType);
        switch (_weaponType)
        {
            case 1:
                characterScript.AddMainAttackEvent(_weaponTypeNumber);
                Singleton<ItemManager>.Instance.SetWeaponDurability(characterScript, _itemDurability, characterScript.MainWeapon.GetComponent<BaseWeaponScript>().MaxDurability, _weaponType);
                break;
            case 2:
                characterScript.AddSubAttackEvent(_weaponTypeNumber);
                Singleton<ItemManager>.Instance.SetWeaponDurability(characterScript, _itemDurability, characterScript.SubWeapon.GetComponent<BaseWeaponScript>().MaxDurability, _weaponType);
                break;
        }
        Destroy(transform.parent.gameObject);
    }
}
