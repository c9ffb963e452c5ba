/*
 * Runs a five-row view menu. Row 0 picks the resolution shown in text[0], rows 1 to 3 are the
 * fullscreen, post-processing and 2D light toggles at toggle[row - 1], and row 4 is the refresh
 * rate in text[1]. It uses the base class's state fields: firstMenuNumber for the row,
 * secondMenuNumber for the column and two flags for the entered levels. LoadGameSetting fills the
 * controls from the live screen and the saved ResolutionScriptableObject. Every change goes
 * through SaveSettingsDate, which writes the object, saves it and applies the resolution to the
 * screen at once.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ViewSettingMenuScript : BaseSettingMenuScript
{
    [SerializeField] private Toggle[] toggle;
    [SerializeField] private TextMeshProUGUI[] text;

    /// <summary>
    /// Cached at load; SaveSettingsDate re-reads the shared object instead of using this field.
    /// </summary>
    private ResolutionScriptableObject _resolutionScriptableObject;
    /// <summary>
    /// Drives the size swap in LeftArrow0 and RightArrow0. LoadGameSetting sets it from
    /// Screen.width.
    /// </summary>
    private int _resolutionCount;

    void Awake()
    {
    }

    public override void BaseAwake()
    {
        hightLightUI_Now = hightLightUI[0];
        AddDictionary();
        UIInitialize();
        LoadGameSetting();
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        IconMove();
        // IconMove reads the cursor before ActionKey. Its row moves need firstMenuSelect to be
        // false, while ActionKey's arrow handling needs it to be true.
        ActionKey();
    }

    private void ToggleChanged()
    {
        // Rows 1 to 3 map to toggle[0] to toggle[2]. The flip is saved and applied immediately.
        toggle[firstMenuNumber - 1].isOn = !toggle[firstMenuNumber - 1].isOn;
        SaveSettingsDate();
    }


    private void ApplySetting()
    {
    }

    private void ActionKey()
    {
        // 按下A键
        if (Singleton<SolratroInput>.Instance.ConfirmButton())
        {
            // The first confirm from the row list enters the row on column 1.
            if (firstMenuSelect == false && (secondMenuNumber == 0 || secondMenuNumber == 4))
            {
                firstMenuSelect = true;
                secondMenuNumber = 1;
                IconPosition();
                return;
            }
            else if (secondMenuSelect == false && (firstMenuNumber == 1 || firstMenuNumber == 2 || firstMenuNumber == 3))
            {
                // For the toggle rows 1 to 3, each further confirm flips the toggle; rows 0 and 4
                // ignore confirm once entered.
                ToggleChanged();
                return;
            }
        }


        // 按下B键
        if (Singleton<SolratroInput>.Instance.ReturnButton())
        {
            // Return backs out one level and clears the column when leaving a row.
            if (secondMenuSelect != false)
            {
                secondMenuSelect = false;
                IconPosition();
                return;
            }
            else if (firstMenuSelect != false)
            {
                firstMenuSelect = false;
                secondMenuNumber = 0;
                IconPosition();
                return;
            }
        }

        // 选择主选项后点击左右
        if (firstMenuSelect == true)
        {
            // Resolution row: only two sizes exist, so left and right both swap them through
            // LeftArrow0.
            if (firstMenuNumber == 0)
            {
                // 按下左或右方向键
                if (Singleton<SolratroInput>.Instance.LeftCursor() || Singleton<SolratroInput>.Instance.RightCursor())
                {
                    LeftArrow0();
                }
            }


            // Refresh row: left steps down from 120 to 60 to 30 and wraps to 120; right steps the
            // other way.
            if (firstMenuNumber == 4)
            {
                // 按下左方向键
                if (Singleton<SolratroInput>.Instance.LeftCursor())
                {
                    LeftArrow4();
                }
                else if (Singleton<SolratroInput>.Instance.RightCursor())
                {
                    RightArrow4();
                }

                SaveSettingsDate();
            }
        }
    }

    public void LeftArrow0()
    {
        // _resolutionCount 0 is 960*540 and 1 is 1920*1080; saving reads the size from the label
        // these write.
        if (_resolutionCount == 0)
        {
            text[0].text = "1920*1080";
            _resolutionCount = 1;
        }
        else if (_resolutionCount == 1)
        {
            text[0].text = "960*540";
            _resolutionCount = 0;
        }

        SaveSettingsDate();
    }

    public void RightArrow0()
    {
        // Same swap as LeftArrow0. With an out-of-range _resolutionCount the label is left alone
        // but still saved.
        if (_resolutionCount == 0)
        {
            text[0].text = "1920*1080";
            _resolutionCount = 1;
        }
        else if (_resolutionCount == 1)
        {
            text[0].text = "960*540";
            _resolutionCount = 0;
        }

        SaveSettingsDate();
    }


    public void LeftArrow4()
    {
        // A rate label other than 120, 60 or 30, such as 0, matches no branch and stays as it is.
        if (text[1].text == "120")
        {
            text[1].text = "60";
        }
        else if (text[1].text == "60")
        {
            text[1].text = "30";
        }
        else if (text[1].text == "30")
        {
            text[1].text = "120";
        }

        SaveSettingsDate();
    }

    public void RightArrow4()
    {
        // Right cycles upward from 30 to 60 to 120, and 120 wraps to 30.
        if (text[1].text == "120")
        {
            text[1].text = "30";
        }
        else if (text[1].text == "60")
        {
            text[1].text = "120";
        }
        else if (text[1].text == "30")
        {
            text[1].text = "60";
        }

        SaveSettingsDate();
    }

    private void IconMove()
    {
        // Rows sit two per line (0 1, then 2 3, then 4 alone). Up subtracts 2 from rows above 1
        // and down adds 2 to rows below 3, so row 2 goes down to 4 but row 3 cannot.
        if (Singleton<SolratroInput>.Instance.UpCursor())
        {
            // 只有当前选项不在第一行 并且 没有按下A键
            if (firstMenuNumber > 1 && firstMenuSelect == false && secondMenuSelect == false)
            {
                firstMenuNumber -= 2;
                IconPosition();
                IconMoveAndChangedKey();
            }

            return;
        }
        else if (Singleton<SolratroInput>.Instance.DownCursor())
        {
            // 这里要判断 当前位置不在最后一行 以及没有按下 A键  
            if (firstMenuNumber < 3 && firstMenuSelect == false && secondMenuSelect == false)
            {
                firstMenuNumber += 2;
                IconPosition();
                IconMoveAndChangedKey();
            }

            return;
        }


        // 检测右方向键
        if (Singleton<SolratroInput>.Instance.RightCursor())
        {
            // 当前位置不为  4 时候 且 没有按下A键 可以使用方向滑动选项
            if (firstMenuNumber < 4 && firstMenuSelect == false && secondMenuSelect == false)
            {
                // Right steps through rows 0 to 4 in order and crosses lines, for example from row
                // 1 to row 2.
                firstMenuNumber++;
                IconPosition();
                IconMoveAndChangedKey();
                return;
            }
            // 选择主选项后点击左右
            else if (secondMenuNumber < 1 && firstMenuSelect && !secondMenuSelect && firstMenuNumber != 0)
            {
                secondMenuNumber++;
                IconPosition();
                IconMoveAndChangedKey();
                return;
            }
        }


        // 检测左方向键
        if (Singleton<SolratroInput>.Instance.LeftCursor())
        {
            // 当前位置不为  0 时候 且 没有按下A键 可以使用方向滑动选项
            if (firstMenuNumber > 0 && firstMenuSelect == false && secondMenuSelect == false)
            {
                firstMenuNumber--;
                IconPosition();
                IconMoveAndChangedKey();
                return;
            }
            // 选择主选项后点击左右
            else if (secondMenuNumber > 1 && firstMenuSelect && !secondMenuSelect && firstMenuNumber != 0)
            {
                secondMenuNumber--;
                IconPosition();
                IconMoveAndChangedKey();
                return;
            }
        }
    }

    protected override void AddDictionary()
    {
        // Keys are (row, column). Column 0 takes firstObject[row] at width 480, column 1 takes
        // secondObject[row] and column 2 takes secondObject[row + 5]. So secondObject holds ten
        // positions; for example, key (4, 2) uses secondObject[9].
        for (int x = 0; x < 5; x++)
        {
            objectIcon.position = firstObject[x];
            objectIcon.width = 480;
            iconPosition.Add(new Vector2(x, 0), objectIcon);
        }

        for (int x = 0; x < 5; x++)
        {
            objectIcon.position = secondObject[x];
            switch (x)
            {
                // 第0个与第4个 和 第一列不一样
                case 0 or 4:
                    objectIcon.width = 111;
                    break;
                default:
                    objectIcon.width = 111;
                    break;
            }

            // Whatever the switch chose, these lines set the final width: 308 for the resolution
            // row, 230 for the refresh row and 111 otherwise.
            if (x == 0)
                objectIcon.width = 308;
            else if (x == 4)
                objectIcon.width = 230;

            iconPosition.Add(new Vector2(x, 1), objectIcon);
        }

        for (int x = 0; x < 5; x++)
        {
            objectIcon.position = secondObject[x + 5];

            switch (x)
            {
                case 0 or 4:
                    objectIcon.width = 111;
                    break;
                default:
                    objectIcon.width = 111;
                    break;
            }

            // Column 2 gets the same widths as column 1.
            if (x == 4)
                objectIcon.width = 230;
            else if (x == 0)
                objectIcon.width = 308;
            iconPosition.Add(new Vector2(x, 2), objectIcon);
        }
    }

    // 鼠标点击事件
    public void MouseClickMenu(int number)
    {
        // Clicking a row label returns to the row list. The help text is retyped only when the row
        // changes.
        firstMenuNumber = number;
        secondMenuNumber = 0;
        firstMenuSelect = false;
        secondMenuSelect = false;
        IconPosition();

        ChangedInformationTextForMouse(firstMenuNumber);
    }

    // 鼠标点击事件
    public void MouseClickFirstMenu(int number)
    {
        // These mouse handlers only move the highlight and the help text; values change through
        // the arrow methods and confirm.
        firstMenuNumber = number;
        secondMenuNumber = 1;
        firstMenuSelect = true;
        secondMenuSelect = false;
        IconPosition();

        ChangedInformationTextForMouse(firstMenuNumber);
    }

    // 鼠标点击事件
    public void MouseClickSecondMenu(int number)
    {
        firstMenuNumber = number;
        // Column 2 with secondMenuSelect false, so the cursor keys still act on the row as they do
        // after a confirm.
        secondMenuNumber = 2;
        firstMenuSelect = true;
        secondMenuSelect = false;
        IconPosition();

        ChangedInformationTextForMouse(firstMenuNumber);
    }

    #region 存储读取数据

    // 存储数据
    private void SaveSettingsDate()
    {
        // 把对象先存储
        ResolutionScriptableObject resolutionScriptableObject =
            Singleton<InitializationScenesScript>.Instance.ResolutionScriptableObject;

        // 赋值
        // The label holds the live screen size until an arrow picks one of the two sizes, so a
        // size the menu does not list is kept as it is.
        string[] size = text[0].text.Split('*');
        // The label must read width*height: "1920*1080" splits into 1920 and 1080. int.Parse
        // throws on any other form, and the refresh label must be an integer.
        resolutionScriptableObject.resolutionX = int.Parse(size[0]);
        resolutionScriptableObject.resolutionY = int.Parse(size[1]);
        resolutionScriptableObject.FullScreen = toggle[0].isOn;
        resolutionScriptableObject.PostProcessing = toggle[1].isOn;
        resolutionScriptableObject.Light2D = toggle[2].isOn;
        resolutionScriptableObject.ScreenRefreshRate = int.Parse(text[1].text);
        // Saving and applying happen on every call, so each toggle flip or arrow press also
        // resizes the screen.
        Singleton<SaveData>.Instance.SaveResolution(resolutionScriptableObject);


        // 开始应用 设置
        Screen.SetResolution(resolutionScriptableObject.resolutionX, resolutionScriptableObject.resolutionY,
            resolutionScriptableObject.FullScreen, (int)resolutionScriptableObject.ScreenRefreshRate);

        print("视图选项已经保存");
    }

    // 在场景加载时读取存档数据
    private void LoadGameSetting()
    {
        _resolutionScriptableObject = Singleton<InitializationScenesScript>.Instance.ResolutionScriptableObject;

        // The size label comes from the live screen rather than the saved object, and so does the
        // fullscreen toggle below. The other toggles and the rate come from the save.
        text[0].text = Screen.width + "*" + Screen.height;
        text[1].text = _resolutionScriptableObject.ScreenRefreshRate + "";
        if (Screen.fullScreen)
        {
            toggle[0].isOn = true;
        }
        else
        {
            toggle[0].isOn = false;
        }

        if (_resolutionScriptableObject.PostProcessing)
        {
            toggle[1].isOn = true;
        }
        else
        {
            toggle[1].isOn = false;
        }

        if (_resolutionScriptableObject.Light2D)
        {
            toggle[2].isOn = true;
        }
        else
        {
            toggle[2].isOn = false;
        }

        // Only the two listed widths set _resolutionCount. A 1920-wide screen gives 1, while a
        // 1280-wide screen leaves it unchanged.
        if (Screen.width == 960)
        {
            _resolutionCount = 0;
        }
        else if (Screen.width == 1920)
        {
            _resolutionCount = 1;
        }
    }

    #endregion

    private void IconMoveAndChangedKey()
    {
        IconPosition();
        ChangedInformationTextForKey(firstMenuNumber);
    }

    private void OnDisable()
    {
        // Disabling the menu saves, and so re-applies the resolution, before UIInitialize runs.
        SaveSettingsDate();
        UIInitialize();
    }

    public void OnShow()
    {
        // Clears the typing component, then retypes the help for the current row.
        textMesh.GetComponent<SolratroToolsTextType>().TextClear();
        ChangedInformationText(firstMenuNumber);
    }

    protected override void IconPosition()
    {
        base.IconPosition();
    }

    #region 文字变化

    // 变化文字-按键
    private void ChangedInformationTextForKey(int id)
    {
        // Only moves in the row list (column 0) retype the help text.
        if (secondMenuNumber == 0)
        {
            ChangedInformationText(id);
        }
    }

    /// <summary>
    ///  变化文字-鼠标
    /// </summary>
    /// <param name="id"></param>
    private void ChangedInformationTextForMouse(int id)
    {
        // mouseKey is the row whose help is shown, so repeated clicks on that row do not restart
        // the typing.
        if (mouseKey != firstMenuNumber)
        {
            mouseKey = firstMenuNumber;
            ChangedInformationText(id);
        }
    }

    private void ChangedInformationText(int id)
    {
        SolratroToolsTextType textType = textMesh.GetComponent<SolratroToolsTextType>();
        // Whatever path types the text, the mouse compares against the row shown.
        mouseKey = id;

        // Rows 0 to 4 each have a help text; other IDs type nothing.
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
            case 4:
                textType.TextType(Information4(), 0.02f, true);
                break;
        }
    }

    private string Information0()
    {
        // Language 0 or 1 picks the text; any other language yields an empty string.
        switch (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language)
        {
            case 0:
                return "设置游戏画面的分辨率，在窗口化模式下会更改窗口大小。";
            case 1:
                return "Set the screen resolution of the game.\nIn windowed mode, this will change the window size.";
            default:
                return "";
        }
    }

    private string Information1()
    {
        switch (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language)
        {
            case 0:
                return "在全屏和窗口化模式之间切换。";
            case 1:
                return "Switch between fullscreen and windowed mode.";
            default:
                return "";
        }
    }

    private string Information2()
    {
        switch (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language)
        {
            case 0:
                return "是否启用画面后处理效果（未实装）。当你的机器出现卡慢时可以考虑关闭后处理来换取运行速度。";
            case 1:
                return "Turn post-processing on/off (unimplemented).\nIf you experience slowdowns,\nconsider disabling it in favour of performance.";
            default:
                return "";
        }
    }

    private string Information3()
    {
        switch (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language)
        {
            case 0:
                return "是否启用2D光效（未实装）。当你的机器出现卡慢时可以考虑关闭2D光效来换取运行速度。";
            case 1:
                return "Turn 2D light FX on/off (unimplemented)\nIf your machine experiences slowdowns," +
                       "\nconsider disabling it in favour of performance.";
            default:
                return "";
        }
    }

    private string Information4()
    {
        switch (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language)
        {
            case 0:
                return "设置游戏的最大刷新率限制（未实装）。为0时则不限制游戏最大刷新率。";
            case 1:
                return "Set the game's refresh rate limit\n(unimplemented). When set to 0," +
                       "\nthe game's maximum refresh rate is unlimited.";
            default:
                return "";
        }
    }

    #endregion
}
