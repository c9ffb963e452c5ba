/*
 * Runs a four-row sound menu in which rows 0 to 3 are BGM, BGS, ME and SE, each with a slider and
 * a mute toggle. firstMenuNumber is the row and secondMenuNumber the column (0 label, 1 slider, 2
 * toggle); firstMenuSelect marks a row as entered and secondMenuSelect marks a slider being
 * adjusted. BaseAwake builds the highlight map and copies the saved values from the shared
 * SoundScriptableObject into the controls. Each frame IconMove and ActionKey read the same input.
 * Update then pushes slider values to SoundVolumeManager during a mouse drag, invokes its
 * setVolume hook and writes the controls back through SaveData.
 */
using UnityEngine;
using UnityEngine.UI;


public class SoundSettingMenuScript : BaseSettingMenuScript
{
    [SerializeField] private Toggle[] toggle;
    [SerializeField] private Slider[] sliders;
    /// <summary>
    /// Cached by LoadSoundSetting; SaveSettingsDate fetches the object again instead of reading
    /// this field.
    /// </summary>
    private SoundScriptableObject soundScriptableObject;
    /// <summary>
    /// Set by a slider press in MouseClickFirstMenu and cleared by MouseOut. While it is set,
    /// Update pushes the slider values every frame.
    /// </summary>
    private bool isMouseDrag;

    void Awake()
    {
    }

    public override void BaseAwake()
    {
        hightLightUI_Now = hightLightUI[0];
        AddDictionary();
        UIInitialize();
        LoadSoundSetting();
    }

    void Start()
    {
        ChangedInformationText(firstMenuNumber);
    }

    void LoadSoundSetting()
    {
        soundScriptableObject = Singleton<InitializationScenesScript>.Instance.SoundScriptableObject;

        sliders[0].value = soundScriptableObject.backGroundMusicVolume;
        sliders[1].value = soundScriptableObject.backGroundSoundVolume;
        sliders[2].value = soundScriptableObject.musicalEffectVolume;
        sliders[3].value = soundScriptableObject.soundEffectVolume;
        toggle[0].isOn = soundScriptableObject.muteBackGroundMusicVolume;
        toggle[1].isOn = soundScriptableObject.muteBackGroundSoundVolume;
        toggle[2].isOn = soundScriptableObject.muteMusicalEffectVolume;
        toggle[3].isOn = soundScriptableObject.muteSoundEffectVolume;

        // Until this flag is set, MouseClickFirstMenu and MouseClickSecondMenu ignore every call.
        _initializeComplete = true;
    }

    protected override void AddDictionary()
    {
        // Keys are (row, column). Column 0 uses firstObject[row] at width 480, column 1 uses
        // secondObject[row] at 224, and column 2 uses secondObject[row + 4] at 111. So
        // secondObject holds the four slider positions followed by the four toggle positions; for
        // example, the SE toggle is key (3, 2) and secondObject[7].
        for (int x = 0; x < 4; x++)
        {
            objectIcon.position = firstObject[x];
            objectIcon.width = 480;
            iconPosition.Add(new Vector2(x, 0), objectIcon);
        }

        for (int x = 0; x < 4; x++)
        {
            objectIcon.position = secondObject[x];
            objectIcon.width = 224;
            iconPosition.Add(new Vector2(x, 1), objectIcon);
        }

        for (int x = 0; x < 4; x++)
        {
            objectIcon.position = secondObject[x + 4];
            objectIcon.width = 111;
            iconPosition.Add(new Vector2(x, 2), objectIcon);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // IconMove runs first. Its left and right branches require secondMenuSelect to be false,
        // so while a slider is being adjusted the cursor keys reach only ActionKey's slider step.
        IconMove();
        ActionKey();
        if (isMouseDrag)
        {
            SoundVolumeManagerValueChanged();
        }

        SetVolume();
        SaveSettingsDate();
    }

    void SetVolume()
    {
        // The null-conditional call skips the hook when no handler is attached.
        Singleton<SoundVolumeManager>.Instance.setVolume?.Invoke();
    }


    private void ActionKey()
    {
        // 按下A键
        if (Singleton<SolratroInput>.Instance.ConfirmButton())
        {
            // The first confirm enters the row and lands on the slider column.
            if (firstMenuSelect == false)
            {
                firstMenuSelect = true;
                secondMenuNumber = 1;
                IconPosition();
                return;
            }
            else if (secondMenuSelect == false && secondMenuNumber != 2)
            {
                // A second confirm on the slider column locks the cursor keys onto the slider.
                secondMenuSelect = true;
                IconPosition();
                return;
            }
            else if (secondMenuSelect == false && secondMenuNumber == 2)
            {
                // On the toggle column, confirm flips the mute toggle instead of entering an edit
                // mode. Once a slider is locked, confirm does nothing.
                ToggleChanged();
                return;
            }
        }


        // 按下B键
        if (Singleton<SolratroInput>.Instance.ReturnButton())
        {
            // Return backs out one level: from slider edit to column choice, then from column
            // choice to the row list with the column reset to 0.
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
        if (secondMenuSelect && secondMenuNumber == 1)
        {
            // 按下左方向键
            if (Singleton<SolratroInput>.Instance.LeftCursor())
            {
                // Each press moves the slider by 0.01, for example from 0.50 to 0.49. The Slider
                // clamps to its own range, and all eight values are pushed and saved after every
                // step.
                sliders[firstMenuNumber].value -= 0.01f;
                SoundVolumeManagerValueChanged();
            }

            if (Singleton<SolratroInput>.Instance.RightCursor())
            {
                sliders[firstMenuNumber].value += 0.01f;
                SoundVolumeManagerValueChanged();
            }
        }
    }

    private void SoundVolumeManagerValueChanged()
    {
        // Index i of sliders and toggle is row i, so this copies every row at once before
        // SoundVolumeManager saves its data.
        Singleton<SoundVolumeManager>.Instance.BackGroundMusicVolume = sliders[0].value;
        Singleton<SoundVolumeManager>.Instance.BackGroundSoundVolume = sliders[1].value;
        Singleton<SoundVolumeManager>.Instance.MusicalEffectVolume = sliders[2].value;
        Singleton<SoundVolumeManager>.Instance.SoundEffectVolume = sliders[3].value;
        Singleton<SoundVolumeManager>.Instance.MuteBackGroundMusicVolume = toggle[0].isOn;
        Singleton<SoundVolumeManager>.Instance.MuteBackGroundSoundVolume = toggle[1].isOn;
        Singleton<SoundVolumeManager>.Instance.MuteMusicalEffectVolume = toggle[2].isOn;
        Singleton<SoundVolumeManager>.Instance.MuteSoundEffectVolume = toggle[3].isOn;
        Singleton<SoundVolumeManager>.Instance.SaveVolumeData();
    }

    private void ToggleChanged()
    {
        // Flips the toggle of the current row (row 1 flips the BGS mute, for example), then pushes
        // all values.
        toggle[firstMenuNumber].isOn = !toggle[firstMenuNumber].isOn;
        SoundVolumeManagerValueChanged();
    }

    // 鼠标点击事件
    public void MouseClickMenu(int number)
    {
        // Clicking a row label returns to the row list. The help text is retyped only when the row
        // differs from the one already shown.
        firstMenuNumber = number;
        secondMenuNumber = 0;
        firstMenuSelect = false;
        secondMenuSelect = false;
        IconPosition();
        ChangedInformationTextForMouse(firstMenuNumber);
    }

    // 鼠标移出滑杆，停止滑杆数值更新
    public void MouseOut()
    {
        isMouseDrag = false;
    }

    public void MouseClickFirstMenu(int number)
    {
        if (_initializeComplete)
        {
            firstMenuNumber = number;
            // A slider press selects the slider column and starts a mouse drag; MouseOut ends it.
            secondMenuNumber = 1;
            firstMenuSelect = true;
            secondMenuSelect = false;
            IconPosition();
            isMouseDrag = true;
            ChangedInformationTextForMouse(firstMenuNumber);
        }
    }

    public void MouseClickSecondMenu(int number)
    {
        if (_initializeComplete)
        {
            // Puts the menu straight into slider edit for that row, the same state a second
            // confirm reaches, and pushes the current values.
            firstMenuNumber = number;
            secondMenuNumber = 1;
            firstMenuSelect = true;
            secondMenuSelect = true;
            IconPosition();
            SoundVolumeManagerValueChanged();
            ChangedInformationTextForMouse(firstMenuNumber);
        }
    }


    private void IconMove()
    {
        // Rows form a two-by-two grid, 0 1 above 2 3, so up subtracts 2 and down adds 2. Both
        // branches return even when the move is blocked, so left and right are not read in the
        // same frame.
        if (Singleton<SolratroInput>.Instance.UpCursor())
        {
            // 只有当前选项不在第一行 并且 没有按下A键
            if (firstMenuNumber > 1 && firstMenuSelect == false && secondMenuSelect == false)
            {
                firstMenuNumber -= 2;
                IconMoveAndChangedKey();
            }

            return;
        }
        else if (Singleton<SolratroInput>.Instance.DownCursor())
        {
            // 这里要判断 当前位置不在最后一行 以及没有按下 A键  
            if (firstMenuNumber < 2 && firstMenuSelect == false && secondMenuSelect == false)
            {
                firstMenuNumber += 2;
                IconMoveAndChangedKey();
            }

            return;
        }


        // 检测右方向键
        if (Singleton<SolratroInput>.Instance.RightCursor())
        {
            // 当前位置不为  3 时候 且 没有按下A键 可以使用方向滑动选项
            if (firstMenuNumber < 3 && firstMenuSelect == false && secondMenuSelect == false)
            {
                // Right walks rows 0 to 3 in order and crosses grid lines, for example from row 1
                // to row 2.
                firstMenuNumber++;
                IconMoveAndChangedKey();
                return;
            }
            // 选择主选项后点击左右
            else if (secondMenuNumber < 2 && firstMenuSelect && !secondMenuSelect)
            {
                // Inside an entered row, left and right switch between the slider column (1) and
                // the toggle column (2) without leaving that range.
                secondMenuNumber++;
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
                IconMoveAndChangedKey();
                return;
            }
            // 选择主选项后点击左右
            else if (secondMenuNumber > 1 && firstMenuSelect && !secondMenuSelect)
            {
                secondMenuNumber--;
                IconMoveAndChangedKey();
                return;
            }
        }
    }

    private void IconMoveAndChangedKey()
    {
        IconPosition();
        ChangedInformationTextForKey(firstMenuNumber);
    }

    private void OnDisable()
    {
        // Disabling the menu saves the control values before calling UIInitialize.
        SaveSettingsDate();
        UIInitialize();
    }

    public void OnShow()
    {
        // Clears the typing component first, then retypes the help for the row under the cursor.
        textMesh.GetComponent<SolratroToolsTextType>().TextClear();
        ChangedInformationText(firstMenuNumber);
    }

    protected override void IconPosition()
    {
        base.IconPosition();
    }

    #region 存储读取数据

    // 存储数据
    private void SaveSettingsDate()
    {
        // 把对象先存储
        SoundScriptableObject soundScriptableObject = Singleton<InitializationScenesScript>.Instance.SoundScriptableObject;
        // 赋值
        soundScriptableObject.backGroundMusicVolume = sliders[0].value;
        soundScriptableObject.backGroundSoundVolume = sliders[1].value;
        soundScriptableObject.musicalEffectVolume = sliders[2].value;
        soundScriptableObject.soundEffectVolume = sliders[3].value;
        soundScriptableObject.muteBackGroundMusicVolume = toggle[0].isOn;
        soundScriptableObject.muteBackGroundSoundVolume = toggle[1].isOn;
        soundScriptableObject.muteMusicalEffectVolume = toggle[2].isOn;
        soundScriptableObject.muteSoundEffectVolume = toggle[3].isOn;
        // SaveData receives the shared object after all eight fields have been copied from the
        // controls by row index.
        Singleton<SaveData>.Instance.SaveSound(soundScriptableObject);
    }

    #endregion

    #region 文字变化

    // 变化文字-按键
    private void ChangedInformationTextForKey(int id)
    {
        // Only moves in the row list retype the help text; column moves inside a row leave it as
        // it is.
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
        // mouseKey holds the row whose help is shown, so repeated clicks on the same row do not
        // restart the typing.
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

        // IDs outside 0 to 3 type nothing, though mouseKey is still set above.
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
        }
    }

    private string Information0()
    {
        // Language 0 or 1 picks the text; any other language yields an empty string.
        switch (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language)
        {
            case 0:
                return "调整游戏内背景音乐（BGM）的音量。";
            case 1:
                return "Adjust the volume\nof the background music (BGM) in the game.";
            default:
                return "";
        }
    }

    private string Information1()
    {
        switch (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language)
        {
            case 0:
                return "调整游戏内背景音效（BGS）的音量。";
            case 1:
                return "Adjust the volume of the ambient\nor background sounds (BGS) in the game.";
            default:
                return "";
        }
    }

    private string Information2()
    {
        switch (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language)
        {
            case 0:
                return "调整游戏内音乐音效（ME）的音量。";
            case 1:
                return "Adjust the volume\nof the Music effects (ME) in the game," +
                       "\nsuch as celebratory jingles.";
            default:
                return "";
        }
    }

    private string Information3()
    {
        switch (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language)
        {
            case 0:
                return "调整游戏内声音音效（SE）的音量。";
            case 1:
                return "Adjust the volume\nof the Sound effects (SFX/SE) in the game.";
            default:
                return "";
        }
    }
    #endregion
}
