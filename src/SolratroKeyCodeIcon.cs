/*
 * Shows the icon of the key bound to an action. GetIconNumber picks the action by
 * _solratroIconMode and reads the binding at slot _iconNumber from the input settings held by
 * InitializationScenesScript. That KeyCode's integer value is then used as the index into
 * _iconSO's sprite array. Start_ applies the sprite either to a UI Image, resizing its
 * RectTransform, or to a SpriteRenderer, depending on iconMode, and subclasses extend Start_. The
 * red variant swaps to _iconSORed using the same index.
 */
using SolratroAdventure;
using UnityEngine;
using UnityEngine.UI;

public class SolratroKeyCodeIcon : MonoBehaviour
{
    /// <summary>
    /// 图标数据，请使用绑定资料创建它，在这里面绑定它即可
    /// </summary>
    [SerializeField] protected InputIconSO _iconSO;
    /// <summary>
    /// Must hold sprites at the same indices as _iconSO, since SwitchRedSO indexes it the same way.
    /// </summary>
    [SerializeField] protected InputIconSO _iconSORed;
    protected Image _image;
    protected SpriteRenderer _spriteRenderer;

    [SerializeField] SolratroIconMode _solratroIconMode;
    /// <summary>
    /// Selects which of an action's bindings (0 to 2) is shown; each *Key helper reads its array at
    /// this index.
    /// </summary>
    [SerializeField, Range(0, 2)] int _iconNumber;

    public SolratroIconMode SolratroIconMode => _solratroIconMode;

    public int IconNumber => _iconNumber;

    public IconMode iconMode;


    /// <summary>
    /// Start only forwards to the virtual Start_, so subclasses extend setup by overriding Start_.
    /// </summary>
    private void Start()
    {
        Start_();
    }
    protected virtual void Start_()
    {
        // Only one of _image and _spriteRenderer gets assigned. SwitchNormalSO and SwitchRedSO
        // therefore need UI mode, and anything using _spriteRenderer needs the other mode.
        if (iconMode == IconMode.UI)
        {
            _image = GetComponent<Image>();
            _image.sprite = _iconSO.sprites[GetIconNumber()];
            RefreshSize();
        }
        else
        {
            _spriteRenderer = GetComponent<SpriteRenderer>();
            _spriteRenderer.sprite = _iconSO.sprites[GetIconNumber()];
           
        }
       
    }
    public void SwitchNormalSO()
    {
        // Uses _image, so it works only after Start_ has run in UI mode.
        _image.sprite = _iconSO.sprites[GetIconNumber()];
    }
    public void SwitchRedSO()
    {
        _image.sprite = _iconSORed.sprites[GetIconNumber()];
    }
    public bool EnableIconNumber(int iconNumber)
    {

        // 如果传入值有对应Sprite意味着可以按
        if (_iconSO.sprites[iconNumber] != null&& iconNumber!=(int)KeyCode.Escape)
        {
            return true;
        }
        return false;
    }
    public SolratroIconMode GetSolratroIconMode()
    {
        return _solratroIconMode;
    }
    public void RefreshSize()
    {
        // The size is the sprite's pivot in pixels times 4. With a centered pivot, a 16×16 sprite
        // (pivot 8,8) gives 32×32, twice its pixel size.
        GetComponent<RectTransform>().sizeDelta = new Vector2(_iconSO.sprites[GetIconNumber()].pivot.x * 4, _iconSO.sprites[GetIconNumber()].pivot.y * 4);
    }
    public int GetIconNumber()
    {
        // Each case reads the matching array of InputScriptableObject. The default returns 0, so
        // an unlisted mode shows sprite 0.
        switch (_solratroIconMode)
        {
            case SolratroIconMode.UpKey:
                return UpKey();
            case SolratroIconMode.DownKey:
                return DownKey();
            case SolratroIconMode.LeftKey:
                return LeftKey();
            case SolratroIconMode.RightKey:
                return RightKey();
            case SolratroIconMode.AttackKey:
                return AttackKey();
            case SolratroIconMode.JumpKey:
                return JumpKey();
            case SolratroIconMode.Skill1Key:
                return Skill1Key();
            case SolratroIconMode.Skill2Key:
                return Skill2Key();
            case SolratroIconMode.DashKey:
                return DashKey();
            case SolratroIconMode.SubAttackKey:
                return SubAttackKey();
            case SolratroIconMode.UseKey:
                return UseKey();
            case SolratroIconMode.SettingKey:
                return SettingKey();
            case SolratroIconMode.MenuKey:
                return MenuKey();
            default:
                return 0;
        }
    }
    int UpKey()
    {
        // The cast makes the KeyCode enum value the sprite index, so the sprite arrays must reach
        // the largest bound KeyCode.
        return (int)Singleton<InitializationScenesScript>.Instance.InputScriptableObject.UpKey[_iconNumber];
    }
    int DownKey()
    {
        return (int)Singleton<InitializationScenesScript>.Instance.InputScriptableObject.DownKey[_iconNumber];
    }
    int LeftKey()
    {
        return (int)Singleton<InitializationScenesScript>.Instance.InputScriptableObject.LeftKey[_iconNumber];
    }
    int RightKey()
    {
        return (int)Singleton<InitializationScenesScript>.Instance.InputScriptableObject.RightKey[_iconNumber];
    }
    int AttackKey()
    {
        return (int)Singleton<InitializationScenesScript>.Instance.InputScriptableObject.AttackKey[_iconNumber];
    }
    int JumpKey()
    {
        return (int)Singleton<InitializationScenesScript>.Instance.InputScriptableObject.JumpKey[_iconNumber];
    }
    int Skill1Key()
    {
        return (int)Singleton<InitializationScenesScript>.Instance.InputScriptableObject.Skill1Key[_iconNumber];
    }
    int Skill2Key()
    {
        return (int)Singleton<InitializationScenesScript>.Instance.InputScriptableObject.Skill2Key[_iconNumber];
    }
    int DashKey()
    {
        return (int)Singleton<InitializationScenesScript>.Instance.InputScriptableObject.DashKey[_iconNumber];
    }
    int SubAttackKey()
    {
        return (int)Singleton<InitializationScenesScript>.Instance.InputScriptableObject.SubAttackKey[_iconNumber];
    }
    int UseKey()
    {
        return (int)Singleton<InitializationScenesScript>.Instance.InputScriptableObject.UseKey[_iconNumber];
    }
    int SettingKey()
    {
        return (int)Singleton<InitializationScenesScript>.Instance.InputScriptableObject.SettingKey[_iconNumber];
    }
    int MenuKey()
    {
        return (int)Singleton<InitializationScenesScript>.Instance.InputScriptableObject.MenuKey[_iconNumber];
    }

}
