/*
 * Drives the game settings page. Update reads cursor, confirm and return input each frame and
 * moves a two-level cursor over four rows. Row 0 holds the language, which changes with left and
 * right once the row is selected; rows 1 to 3 map to toggle[0] to toggle[2]. Values come from the
 * GameSetScriptableObject held by InitializationScenesScript and are written back through SaveData
 * when the language changes and when the page is disabled. A help line for the current row is
 * typed through SolratroToolsTextType in the stored language. BaseAwake builds the cursor map that
 * every input handler looks up.
 */
using UnityEngine;
using UnityEngine.UI;
using DG;
using DG.Tweening;
using TMPro;

public class GameSettingMenuScript : BaseSettingMenuScript
{
    [SerializeField]
    private TextMeshProUGUI languageText;
    //语言种类的编号
    [SerializeField]
    private int _languageTypeNumber;
    /// <summary>
    /// Highest language index; ChangedLanguage wraps between 0 and this value, and IntToLanguage
    /// shows any index above 1 as a plain number.
    /// </summary>
    [SerializeField]
    private int maxTypeNumber;

    //开关
    [SerializeField]
    Toggle[] toggle;
    //游戏设置存储数据
    [SerializeField]
    private GameSetScriptableObject gameSetScriptableObject;

    [SerializeField]
    private SettingTextDelegate settingTextDelegate;
    private void Awake()
    {
        
    }
    /// <summary>
    /// Order matters here. hightLightUI_Now is set first because UIInitialize deactivates it, and
    /// the dictionary must exist before UIInitialize looks up (0, 0). LoadGameSetting runs last and
    /// sets _initializeComplete, which the mouse handlers wait for. A second call on the same
    /// instance would make Dictionary.Add throw on the repeated keys.
    /// </summary>
    public override void BaseAwake()
    {
        hightLightUI_Now = hightLightUI[0];
        AddDictionary();//添加字典，按键与光标没关系
        UIInitialize();//初始化UI光标显示
        LoadGameSetting();//读取菜单数据
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // IconMove runs before ActionKey, so a confirm or return pressed in this frame changes how
        // the cursor keys act only from the next frame.
        IconMove();

        ActionKey();
    }

    //读取菜单数据
    private void LoadGameSetting()
    {
        // Replaces whatever asset the serialized field held with the shared one.
        gameSetScriptableObject = Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject;
        //加载语言
        _languageTypeNumber = gameSetScriptableObject.Language;
        languageText.text = IntToLanguage(_languageTypeNumber);
        //加载开关
        //屏幕震动
        if (gameSetScriptableObject.ScreenShake)
        {
            toggle[0].isOn = true;
        }
        else
        {
            toggle[0].isOn = false;
        }
        //屏幕闪烁
        if (gameSetScriptableObject.ScreenFlash)
        {
            toggle[1].isOn = true;
        }
        else
        {
            toggle[1].isOn = false;
        }
        //手柄震动
        if (gameSetScriptableObject.GamepadShake)
        {
            toggle[2].isOn = true;
        }
        else
        {
            toggle[2].isOn = false;
        }
        // Until this point MouseClickFirstMenu and MouseClickSecondMenu do nothing.
        _initializeComplete = true;
    }

    string IntToLanguage(int number)
    {
        print(Language.English.ToString());
        // Maps the stored index to a Language enum name, so 1 gives "English"; an unknown index
        // such as 2 is shown as "2".
        return number switch
        {
            0 => Language.简体中文.ToString(),
            1 => Language.English.ToString(),
            //无法匹配时默认返回方法
            _ => number.ToString(),
        };
    }
    int LanguageToInt(string name)
    {
        // Inverse of IntToLanguage, except that any unknown name falls back to 0.
        return name switch
        {
            "简体中文" => 0,
            "English" => 1,

            //无法匹配时默认返回方法
            _ => 0,
        };
    }

    //光标移动，里面修改光标记录数值
    void IconMove()
    {
        //光标上下移
        if (Singleton<SolratroInput>.Instance.UpCursor())
        {
            // The row arithmetic treats rows 0 to 3 as two lines of two, so vertical moves step by
            // 2: from row 3 up goes to 1, and from row 1 down goes to 3. Rows move only while
            // nothing is selected.
            if (firstMenuNumber > 1 && firstMenuSelect == false && secondMenuSelect == false)
            {
                firstMenuNumber -= 2;
                IconMoveAndChangedKey();
            }
        }
        else if (Singleton<SolratroInput>.Instance.DownCursor())
        {
            if (firstMenuNumber < 2 && firstMenuSelect == false && secondMenuSelect == false)
            {
                firstMenuNumber += 2;
                IconMoveAndChangedKey();
            }
        }
        //光标左右移
        else if (Singleton<SolratroInput>.Instance.RightCursor())
        {
            // Right steps through rows 0 to 3. Inside a selected row other than row 0, it moves
            // the column from 1 to 2 instead.
            if (firstMenuNumber < 3 && firstMenuSelect == false && secondMenuSelect == false)
            {
                firstMenuNumber += 1;
                IconMoveAndChangedKey();
                // These returns keep the left check below from acting in the same frame once right
                // has moved the cursor.
                return;
            }
            else if (secondMenuNumber < 2 && firstMenuSelect == true && secondMenuSelect == false && firstMenuNumber != 0)
            {
                secondMenuNumber += 1;
                IconMoveAndChangedKey();
                return;
            }
        }
        // Left is ignored while up or down is held. It sits outside the else-chain, so it can
        // still act after a right press that moved nothing.
        if (Singleton<SolratroInput>.Instance.LeftCursor() && !Singleton<SolratroInput>.Instance.UpCursor() && !Singleton<SolratroInput>.Instance.DownCursor())
        {
            if (firstMenuNumber > 0 && firstMenuSelect == false && secondMenuSelect == false)
            {
                firstMenuNumber -= 1;
                IconMoveAndChangedKey();
            }
            else if(secondMenuNumber > 1 && firstMenuSelect == true && secondMenuSelect == false && firstMenuNumber != 0)
            {
                // While a row is selected the column never drops below 1; column 0 is reached
                // again only by pressing return.
                secondMenuNumber -= 1;
                IconMoveAndChangedKey();
            }
        }
    }
    //光标位置与文本变化
    void IconMoveAndChangedKey()
    {
        // Moves the cursor and highlight first, then retypes the help only at the first level.
        IconPosition();
        ChangedInformationTextForKey(firstMenuNumber);
    }

    //修改菜单文本与数据
    public void ChangedLanguage(int code)
    {
        //code=-1上一行，code=1下一行
        if (code == -1)
        {
            // With maxTypeNumber 1: from 0, code -1 gives -1, which wraps to 1; from 1, code 1
            // gives 2, which wraps to 0. Any other code leaves the index as it is, but the save
            // and refresh below still run.
            _languageTypeNumber -= 1;
            if (_languageTypeNumber < 0) { _languageTypeNumber = maxTypeNumber; }
        }
        else if (code == 1)
        {
            _languageTypeNumber += 1;
            if (_languageTypeNumber > maxTypeNumber) { _languageTypeNumber = 0; }
        }

        //修改语言文字
        languageText.text = IntToLanguage(_languageTypeNumber);
        // The save must come before ChangedInformationText, because the help strings read Language
        // from the shared asset that this call updates; the help then appears in the new language.
        SaveSettingsDate();

        ChangedInformationText(firstMenuNumber);

        // Runs last, when the shared asset already holds the new language index.
        settingTextDelegate.dSettingText();
    }

    //开关变化
    void ToggleChanged()
    {
        // Row 1 flips toggle[0], row 2 flips toggle[1] and row 3 flips toggle[2]; the asset
        // receives the value only when SaveSettingsDate runs.
        toggle[firstMenuNumber - 1].isOn = !toggle[firstMenuNumber - 1].isOn;
    }
    void ActionKey()
    {
        if (Singleton<SolratroInput>.Instance.ConfirmButton())
        {
            // The first confirm selects the current row with the column at 1. A second confirm
            // flips the toggle on rows 1 to 3, while row 0 waits for left and right.
            if (firstMenuSelect == false)
            {
                firstMenuSelect = true;
                //开关归位
                //開関位置初期化
                secondMenuNumber = 1;
                IconPosition();
                return;
            }
            else if (firstMenuSelect == true && firstMenuNumber != 0)
            {
                ToggleChanged();
                return;
            }

        }
        if (Singleton<SolratroInput>.Instance.ReturnButton())
        {
            // Return backs out one level. Deselecting a row resets the column to 0, so the cursor
            // goes back to the row's first-level target.
            if (secondMenuSelect == true)
            {
                secondMenuSelect = false;
                IconPosition();
                return;
            }
            else if (firstMenuSelect == true)
            {
                firstMenuSelect = false;
                secondMenuNumber = 0;
                IconPosition();
                return;
            }
        }

        // Left and right change the language only on a selected row 0; IconMove's firstMenuNumber
        // != 0 test keeps the column from moving there.
        if (Singleton<SolratroInput>.Instance.RightCursor() && firstMenuSelect == true && firstMenuNumber == 0) { ChangedLanguage(1); }
        else if (Singleton<SolratroInput>.Instance.LeftCursor() && firstMenuSelect == true && firstMenuNumber == 0) { ChangedLanguage(-1); }
    }

    //鼠标点击，
    public void MouseClickMenu(int number)
    {
        // Puts the cursor on the first-level target (number, 0); unlike the two handlers below,
        // this one has no _initializeComplete check.
        firstMenuNumber = number;
        secondMenuNumber = 0;
        firstMenuSelect = false;
        secondMenuSelect = false;

        IconPosition();
        ChangedInformationTextForMouse(firstMenuNumber);
    }
    //鼠标点击，设置光标位置
    public void MouseClickFirstMenu(int number)
    {
        // Selects row number with the column at 1, as a confirm would.
        if (_initializeComplete == true)
        {
            firstMenuNumber = number;
            secondMenuNumber = 1;
            firstMenuSelect = true;
            secondMenuSelect = false;
            IconPosition();
            ChangedInformationTextForMouse(firstMenuNumber);
        }
        
    }
    //鼠标点击，设置光标位置
    public void MouseClickSecondMenu(int number)
    {
        // Works like MouseClickFirstMenu but lands on column 2.
        if (_initializeComplete == true)
        {
            firstMenuNumber = number;
            secondMenuNumber = 2;
            firstMenuSelect = true;
            secondMenuSelect = false;
            IconPosition();
            ChangedInformationTextForMouse(firstMenuNumber);
        }
        
    }

    //菜单游戏对象储存
    //添加字典_菜单对象存储
    protected override void AddDictionary()
    {
        // Builds 12 keys, one (row, column) pair for each of rows 0 to 3 and columns 0 to 2;
        // objectIcon is refilled and added on each pass.
        for (int i = 0; i < 4; i++)
        {
            // Column 0 targets firstObject[0] to firstObject[3] with width 480.
            objectIcon.position = firstObject[i];
            objectIcon.width = 480;
            iconPosition.Add(new Vector2(i, 0), objectIcon);
        }
        for (int i = 0; i < 4; i++)
        {
            objectIcon.position = secondObject[i];
            // Column 1 uses secondObject[0] to secondObject[3]; row 0 gets width 308 and rows 1 to
            // 3 get width 111.
            if (i != 0)
            {
                objectIcon.width = 111;
            }
            else
            {
                objectIcon.width = 308;
            }
            iconPosition.Add(new Vector2(i, 1), objectIcon);
        }
        for (int i = 0; i < 4; i++)
        {
            // Column 2 reads secondObject[4] to secondObject[7], so secondObject needs at least
            // eight entries.
            objectIcon.position = secondObject[i+4];
            objectIcon.width = 111;
            iconPosition.Add(new Vector2(i, 2), objectIcon);
        }
    }

    //添加初始化_初始化菜单光标
    private void UIInitialize()
    {
        //光标位置初始化
        firstMenuNumber = 0;
        // Resets the cursor the same way the base version does: snap to (0, 0) at width firstSize,
        // show highlight 0, clear both select flags.
        secondMenuNumber = 0;

        iconPosition.TryGetValue(new Vector2(firstMenuNumber, secondMenuNumber), out objectIcon);
        settingIcon.transform.position = objectIcon.position.transform.position;
        settingIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(firstSize, 111f);
        //菜单光标初始化
        hightLightUI_Now.SetActive(false);
        hightLightUI_Now = hightLightUI[0];
        hightLightUI_Now.SetActive(true);

        //菜单选择状态初始化
        firstMenuSelect = false;
        secondMenuSelect = false;
    }
    protected override void IconPosition()
    {
        //控制菜单光标
        HightLightUI(firstMenuNumber);
        iconPosition.TryGetValue(new Vector2(firstMenuNumber, secondMenuNumber), out objectIcon);
        // The current (row, column) pair must be a dictionary key for this lookup to give a
        // target.
        settingIcon.transform.DOMove(objectIcon.position.transform.position, 0.1f).SetUpdate(true);
        settingIcon.GetComponent<RectTransform>().DOSizeDelta(new Vector2(objectIcon.width, 111), 0.1f).SetUpdate(true);
    }

    //菜单光标显示
    private void HightLightUI(int number)
    {
        hightLightUI_Now.SetActive(false);
        hightLightUI[number].SetActive(true);
        hightLightUI_Now = hightLightUI[number];
    }

    //关闭释放，
    void OnDisable()
    {
        // Saving first keeps the toggles as the user left them; the reset afterwards makes the
        // page reopen on row 0.
        SaveSettingsDate();
        UIInitialize();
    }

    private void SaveSettingsDate()
    {
        // Copies the language index and the three toggle states into the shared asset, then passes
        // it to SaveData.SaveGameSet.
        GameSetScriptableObject gameSetScriptableObject = Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject;
        gameSetScriptableObject.Language = this._languageTypeNumber;

        gameSetScriptableObject.ScreenShake = toggle[0].isOn;
        gameSetScriptableObject.ScreenFlash = toggle[1].isOn;
        gameSetScriptableObject.GamepadShake = toggle[2].isOn;
        Singleton<SaveData>.Instance.SaveGameSet(gameSetScriptableObject);
    }
    
    //光标位置与文本变化
    void ChangedInformationTextForKey(int id)
    {
        // Keyboard moves retype the help only at column 0, so moving between columns inside a
        // selected row keeps the current text.
        if (secondMenuNumber == 0)
        {
            ChangedInformationText(id);
        }
    }
    //光标位置与文本变化
    void ChangedInformationTextForMouse(int id)
    {
        // Skips retyping when the row already shown is clicked again, so the text does not start
        // over.
        if (mouseKey != firstMenuNumber)
        {
            mouseKey = firstMenuNumber;
            ChangedInformationText(id);
        }
    }
    public void OnShow()
    {
        // Clears the text, then retypes the help for the current row.
        textMesh.GetComponent<SolratroToolsTextType>().TextClear();
        ChangedInformationText(firstMenuNumber);
    }

    //修改菜单文本
    private void ChangedInformationText(int id)
    {
        SolratroToolsTextType textType = textMesh.GetComponent<SolratroToolsTextType>();
        textType.TextCheckNull();
        // Whatever path types the text, the mouse compares against the row shown.
        mouseKey = id;
        // Each row types its own string with the same 0.02f and true arguments. An id outside 0 to
        // 3 types nothing, although mouseKey has already taken that id.
        switch (id)
        {
            case 0:
                textType.TextType(Information0(), 0.02f, true);
                break;
            case 1:
                textType.TextType(Information1(), 0.02f, true);
                break;
            case 2:
                textType.TextType(Information2(), 0.02f, true);
                break;
            case 3:
                textType.TextType(Information3(), 0.02f, true);
                break;
            default:
                return;
        }
    }
    //文字
    private string Information0()
    {
        // Language 0 or 1 picks a string, and any other index gives an empty string; the three
        // methods below work the same way.
        return Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language switch
        {
            0 => "设置游戏语言",
            1 => "Change the language of the text in the game.",
            //无法匹配时默认返回方法
            _ => "",
        };
    }

    private string Information1()
    {
        return Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language switch
        {
            0 => "是否启用屏幕震动（未实装）。",
            1 => "Whether to enable screen shaking(Unimplemented).",
            //无法匹配时默认返回方法
            _ => "",
        };
    }

    private string Information2()
    {
        return Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language switch
        {
            0 => "是否启用屏幕闪烁（未实装）。",
            1 => "Whether to enable screen flashing(unimplemented).",
            //无法匹配时默认返回方法
            _ => "",
        };
    }

    private string Information3()
    {
        return Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language switch
        {
            0 => "一些特殊行为和事件是否会触发手柄震动。",
            1 => "Whether certain actions and events\nwill trigger controller vibration.",
            //无法匹配时默认返回方法
            _ => "",
        };
    }
}
