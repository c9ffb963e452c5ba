/*
 * Expands placeholder tags in display text into rich-text sprite tags for the current input
 * device. EscapeCharacter runs a fixed chain of twelve string replacements. Each replacement value
 * comes from a helper that reads the last-used input mode and gamepad type from
 * InputKeyGamePadCheck, and the bound KeyCode from SolratroInput's input asset at the CommonUse
 * index. In key mode the sprite name is the KeyCode's name, and in pad mode it is a fixed name
 * chosen by gamepad type. One tag is replaced with an item value from ItemActionGroupSystem
 * instead.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 转义符资料库
/// </summary>
public class EscapeCharacterDataBase : Singleton<EscapeCharacterDataBase>
{
    /// <summary>
    /// Each replacement string is built before Replace is called, so all twelve helpers and their
    /// singleton lookups run on every call, even when the text holds no tag. Tags match exactly and
    /// case-sensitively. For example, "Press &lt;Solratro_JumpKeyIcon&gt;" with Space bound in key
    /// mode becomes Press &lt;sprite="Key2" name="Space"&gt;.
    /// </summary>
    public string EscapeCharacter(string _escapeCharacter)
    {
        // Directional tags are replaced first, and their pad sprites do not depend on gamepad
        // type.
        _escapeCharacter = _escapeCharacter.Replace("<Solratro_RightKeyIcon>", RightKeyEscapeCharacterIcon());
        _escapeCharacter = _escapeCharacter.Replace("<Solratro_DownKeyIcon>", DownKeyEscapeCharacterIcon());
        _escapeCharacter = _escapeCharacter.Replace("<Solratro_LeftKeyIcon>", LeftKeyEscapeCharacterIcon());
        _escapeCharacter = _escapeCharacter.Replace("<Solratro_UpKeyIcon>", UpKeyEscapeCharacterIcon());

        _escapeCharacter = _escapeCharacter.Replace("<Solratro_AttackKeyIcon>", AttackKeyEscapeCharacterIcon());
        _escapeCharacter = _escapeCharacter.Replace("<Solratro_JumpKeyIcon>", JumpKeyEscapeCharacterIcon());
        _escapeCharacter = _escapeCharacter.Replace("<Solratro_UseKeyIcon>", UseKeyEscapeCharacterIcon());
        _escapeCharacter = _escapeCharacter.Replace("<Solratro_SubAttackKeyIcon>", SubAttackKeyEscapeCharacterIcon());
        _escapeCharacter = _escapeCharacter.Replace("<Solratro_DashKeyIcon>", DashKeyEscapeCharacterIcon());
        _escapeCharacter = _escapeCharacter.Replace("<Solratro_Skill2KeyIcon>", Skill2KeyEscapeCharacterIcon());
        _escapeCharacter = _escapeCharacter.Replace("<Solratro_Skill1KeyIcon>", Skill1KeyEscapeCharacterIcon());

        // Unlike the other tags, this one becomes an item value rather than a sprite tag.
        _escapeCharacter = _escapeCharacter.Replace("<Lily's_Virtual_Concert_Tickets>", Lilys_Virtual_Concert_Tickets());
        return _escapeCharacter;

    }



    /// <summary>
    ///攻击按键转义符，需要绑定对应输入文本框里，后续会有多种操作模式统一封装成一个文本。
    /// </summary>
    private string AttackKeyEscapeCharacter()
    {
        // Returns only the KeyCode name, for example "J" for KeyCode.J, with no sprite markup.
        return Singleton<SolratroInput>.Instance._inputScriptableObject.AttackKey[(int)ToolBasket.ArraySerial.CommonUse].ToString(); //转义符
    }
    private string AttackKeyEscapeCharacterIcon()
    {
        // In key mode the bound KeyCode's name goes into the Key2 sprite asset. Otherwise the
        // result depends only on whether the gamepad mode is Xbox.
        if (Singleton<InputKeyGamePadCheck>.Instance.lastInputModeKeyOrPad == LastInputModeKeyOrPad.Key) //按键模式
        {
            // Casting ToolBasket.ArraySerial.CommonUse to int picks the slot in each binding
            // array, so every binding array needs an entry there. The escaped quotes produce, for
            // example, <sprite="Key2" name="J">.
            return "<sprite=\"Key2\" name=\"" + Singleton<SolratroInput>.Instance._inputScriptableObject.AttackKey[(int)ToolBasket.ArraySerial.CommonUse].ToString() + "\">";
        }
        else //手柄模式
        {
            // Any gamepad mode other than Xbox takes the second sprite name.
            if (Singleton<InputKeyGamePadCheck>.Instance.gamePadMode == GamePadMode.Xbox) //微软
            {
                return "<sprite=\"Key4\" name=\"12px_con1_18\">";
            }
            else
            {
                return "<sprite=\"Key4\" name=\"12px_con1_13\">";
            }
        }
    }

    /// <summary>
    /// 跳跃按键转义符，需要绑定对应输入文本框里，后续会有多种操作模式统一封装成一个文本。
    /// </summary>
    private string JumpKeyEscapeCharacterIcon()
    {
        if (Singleton<InputKeyGamePadCheck>.Instance.lastInputModeKeyOrPad == LastInputModeKeyOrPad.Key) //按键模式
        {
            // Follows the attack icon's pattern, using the jump binding and its own pair of pad
            // sprite names.
            return "<sprite=\"Key2\" name=\"" + Singleton<SolratroInput>.Instance._inputScriptableObject.JumpKey[(int)ToolBasket.ArraySerial.CommonUse].ToString() + "\">";
        }
        else //手柄模式
        {
            if (Singleton<InputKeyGamePadCheck>.Instance.gamePadMode == GamePadMode.Xbox)
            {
                return "<sprite=\"Key4\" name=\"12px_con1_19\">";
            }
            else
            {
                return "<sprite=\"Key4\" name=\"12px_con1_12\">";
            }
        }
    }

    /// <summary>
    /// 技能1按键转义符，需要绑定对应输入文本框里，后续会有多种操作模式统一封装成一个文本。
    /// </summary>
    private string Skill1KeyEscapeCharacterIcon()
    {
        if (Singleton<InputKeyGamePadCheck>.Instance.lastInputModeKeyOrPad == LastInputModeKeyOrPad.Key) //按键模式
        {
            // Follows the same pattern with the Skill1 binding.
            return "<sprite=\"Key2\" name=\"" + Singleton<SolratroInput>.Instance._inputScriptableObject.Skill1Key[(int)ToolBasket.ArraySerial.CommonUse].ToString() + "\">";
        }
        else //手柄模式
        {
            if (Singleton<InputKeyGamePadCheck>.Instance.gamePadMode == GamePadMode.Xbox)
            {
                return "<sprite=\"Key4\" name=\"12px_con1_21\">";
            }
            else
            {
                return "<sprite=\"Key4\" name=\"12px_con1_10\">";
            }
        }
    }

    /// <summary>
    /// 技能2按键转义符，需要绑定对应输入文本框里，后续会有多种操作模式统一封装成一个文本。
    /// </summary>
    private string Skill2KeyEscapeCharacterIcon()
    {
        if (Singleton<InputKeyGamePadCheck>.Instance.lastInputModeKeyOrPad == LastInputModeKeyOrPad.Key) //按键模式
        {
            // Follows the same pattern with the Skill2 binding.
            return "<sprite=\"Key2\" name=\"" + Singleton<SolratroInput>.Instance._inputScriptableObject.Skill2Key[(int)ToolBasket.ArraySerial.CommonUse].ToString() + "\">";
        }
        else //手柄模式
        {
            if (Singleton<InputKeyGamePadCheck>.Instance.gamePadMode == GamePadMode.Xbox)
            {
                return "<sprite=\"Key4\" name=\"12px_con1_16\">";
            }
            else
            {
                return "<sprite=\"Key4\" name=\"12px_con1_0\">";
            }
        }
    }

    /// <summary>
    /// 冲刺按键转义符，需要绑定对应输入文本框里，后续会有多种操作模式统一封装成一个文本。
    /// </summary>
    private string DashKeyEscapeCharacterIcon()
    {
        if (Singleton<InputKeyGamePadCheck>.Instance.lastInputModeKeyOrPad == LastInputModeKeyOrPad.Key) //按键模式
        {
            // Space is the only binding routed to the Key sprite asset instead of Key2. Every
            // other KeyCode uses Key2, as the other keys do.
            if (Singleton<SolratroInput>.Instance._inputScriptableObject.DashKey[(int)ToolBasket.ArraySerial.CommonUse] != KeyCode.Space)
            {
                return "<sprite=\"Key2\" name=\"" + Singleton<SolratroInput>.Instance._inputScriptableObject.DashKey[(int)ToolBasket.ArraySerial.CommonUse].ToString() + "\">";
            }
            else
            {
                return "<sprite=\"Key\" name=\"" + Singleton<SolratroInput>.Instance._inputScriptableObject.DashKey[(int)ToolBasket.ArraySerial.CommonUse].ToString() + "\">";
            }
        }
        else //手柄模式
        {
            if (Singleton<InputKeyGamePadCheck>.Instance.gamePadMode == GamePadMode.Xbox)
            {
                return "<sprite=\"Key4\" name=\"12px_con1_14\">";//微软A
            }
            else
            {
                return "<sprite=\"Key4\" name=\"12px_con1_1\">";
            }
        }
    }

    /// <summary>
    /// 特殊攻击按键转义符，需要绑定对应输入文本框里，后续会有多种操作模式统一封装成一个文本。
    /// </summary>
    private string SubAttackKeyEscapeCharacterIcon()
    {
        if (Singleton<InputKeyGamePadCheck>.Instance.lastInputModeKeyOrPad == LastInputModeKeyOrPad.Key) //按键模式
        {
            // Follows the same pattern with the SubAttack binding.
            return "<sprite=\"Key2\" name=\"" + Singleton<SolratroInput>.Instance._inputScriptableObject.SubAttackKey[(int)ToolBasket.ArraySerial.CommonUse].ToString() + "\">";
        }
        else //手柄模式
        {
            if (Singleton<InputKeyGamePadCheck>.Instance.gamePadMode == GamePadMode.Xbox)
            {
                return "<sprite=\"Key4\" name=\"12px_con1_15\">";
            }
            else
            {
                return "<sprite=\"Key4\" name=\"12px_con1_3\">";
            }
        }
    }

    /// <summary>
    /// 使用按键转义符，需要绑定对应输入文本框里，后续会有多种操作模式统一封装成一个文本。
    /// </summary>
    private string UseKeyEscapeCharacterIcon()
    {
        if (Singleton<InputKeyGamePadCheck>.Instance.lastInputModeKeyOrPad == LastInputModeKeyOrPad.Key) //按键模式
        {
            // Follows the same pattern with the Use binding.
            return "<sprite=\"Key2\" name=\"" + Singleton<SolratroInput>.Instance._inputScriptableObject.UseKey[(int)ToolBasket.ArraySerial.CommonUse].ToString() + "\">";
        }
        else //手柄模式
        {
            if (Singleton<InputKeyGamePadCheck>.Instance.gamePadMode == GamePadMode.Xbox)
            {
                return "<sprite=\"Key4\" name=\"12px_con1_20\">";
            }
            else
            {
                return "<sprite=\"Key4\" name=\"12px_con1_11\">";
            }
        }
    }
    /// <summary>
    /// 向上按键转义符，需要绑定对应输入文本框里，后续会有多种操作模式统一封装成一个文本。
    /// </summary>
    private string UpKeyEscapeCharacter()
    {
        // Returns the plain KeyCode name of the Up binding, with no sprite markup.
        return Singleton<SolratroInput>.Instance._inputScriptableObject.UpKey[(int)ToolBasket.ArraySerial.CommonUse].ToString();
    }
    private string UpKeyEscapeCharacterIcon()
    {
        // Key mode follows the binding. Pad mode always gives one fixed sprite name, whatever the
        // gamepad type.
        if (Singleton<InputKeyGamePadCheck>.Instance.lastInputModeKeyOrPad == LastInputModeKeyOrPad.Key) //按键模式
        {
            return "<sprite=\"Key2\" name=\"" + Singleton<SolratroInput>.Instance._inputScriptableObject.UpKey[(int)ToolBasket.ArraySerial.CommonUse].ToString() + "\">";
        }
        else
        {
            //手柄模式
            return "<sprite=\"Key4\" name=\"12px_con1_4\">";
        }
    }

    /// <summary>
    /// 向左按键转义符，需要绑定对应输入文本框里，后续会有多种操作模式统一封装成一个文本。
    /// </summary>
    private string LeftKeyEscapeCharacter()
    {
        // Returns the plain KeyCode name of the Left binding.
        return Singleton<SolratroInput>.Instance._inputScriptableObject.LeftKey[(int)ToolBasket.ArraySerial.CommonUse].ToString();
    }
    private string LeftKeyEscapeCharacterIcon()
    {
        // Works like the up icon: the pad case ignores gamepad type.
        if (Singleton<InputKeyGamePadCheck>.Instance.lastInputModeKeyOrPad == LastInputModeKeyOrPad.Key) //按键模式
        {
            return "<sprite=\"Key2\" name=\"" + Singleton<SolratroInput>.Instance._inputScriptableObject.LeftKey[(int)ToolBasket.ArraySerial.CommonUse].ToString() + "\">";
        }
        else
        {
            //手柄模式
            return "<sprite=\"Key4\" name=\"12px_con1_6\">";
        }
    }

    /// <summary>
    /// 向右按键转义符，需要绑定对应输入文本框里，后续会有多种操作模式统一封装成一个文本。
    /// </summary>
    private string RightKeyEscapeCharacter()
    {
        // Returns the plain KeyCode name of the Right binding.
        return Singleton<SolratroInput>.Instance._inputScriptableObject.RightKey[(int)ToolBasket.ArraySerial.CommonUse].ToString();
    }
    private string RightKeyEscapeCharacterIcon()
    {
        // Works like the up icon: the pad case ignores gamepad type.
        if (Singleton<InputKeyGamePadCheck>.Instance.lastInputModeKeyOrPad == LastInputModeKeyOrPad.Key) //按键模式
        {
            return "<sprite=\"Key2\" name=\"" + Singleton<SolratroInput>.Instance._inputScriptableObject.RightKey[(int)ToolBasket.ArraySerial.CommonUse].ToString() + "\">";
        }
        else
        {
            //手柄模式
            return "<sprite=\"Key4\" name=\"12px_con1_7\">";
        }
    }

    /// <summary>
    /// 向下按键转义符，需要绑定对应输入文本框里，后续会有多种操作模式统一封装成一个文本。
    /// </summary>
    private string DownKeyEscapeCharacter()
    {
        // Returns the plain KeyCode name of the Down binding.
        return Singleton<SolratroInput>.Instance._inputScriptableObject.DownKey[(int)ToolBasket.ArraySerial.CommonUse].ToString();
    }
    private string DownKeyEscapeCharacterIcon()
    {
        // Works like the up icon: the pad case ignores gamepad type.
        if (Singleton<InputKeyGamePadCheck>.Instance.lastInputModeKeyOrPad == LastInputModeKeyOrPad.Key) //按键模式
        {
            return "<sprite=\"Key2\" name=\"" + Singleton<SolratroInput>.Instance._inputScriptableObject.DownKey[(int)ToolBasket.ArraySerial.CommonUse].ToString() + "\">";
        }
        else
        {
            //手柄模式
            return "<sprite=\"Key4\" name=\"12px_con1_5\">";
        }
    }

    /// <summary>
    /// 莉莉的虚拟演唱会专属(103)道具获取转义内容
    /// </summary>
    private string Lilys_Virtual_Concert_Tickets()
    {
        // Resolves the fixed ID to an index with SelectDataForIDGetIndex, then reads item_Vaule at
        // that index. The tag therefore shows whatever value is stored there at the moment
        // EscapeCharacter runs.
        return Singleton<ItemActionGroupSystem>.Instance.itemActionScriptableObject.item_Vaule[Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDGetIndex("1_010")].ToString();
    }


    // Start is called before the first frame update
    void Start()
    {
        // The tag "<Solratro_AttackKey>" is not among those replaced, so this prints the text
        // unchanged.
        print(EscapeCharacter("12<Solratro_AttackKey>345"));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
