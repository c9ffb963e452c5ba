/*
 * Drives the keyboard rebinding page of the settings window, a grid of 13 rows where column 0 is
 * the row label and columns 1 to 3 are key slots. Each frame, Update moves a highlight with the
 * cursor keys or mouse wheel and keeps a scroll view point and scrollbar in step with the row. It
 * then either handles confirm and return or, once a slot is armed, waits for the next key press,
 * writes it into the InputScriptableObject and saves it. Mouse and scrollbar callbacks feed the
 * same firstMenuNumber and secondMenuNumber pair, and IconPosition turns that pair into the
 * highlighted slot (mouseClickObj) and its numeric id. SolratroSystem.isSetKey stays set for the
 * length of a capture, which locks the scrollbar here and page switching in SettingScript.
 */
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering.Universal;
using UnityEngine.Playables;
using UnityEngine.InputSystem;
using UnityEngine.Rendering;
using UnityEngine.PlayerLoop;
using TMPro;
using System;

/// <summary>
/// Uses menu state not declared here (firstMenuNumber, secondMenuNumber, firstMenuSelect,
/// secondMenuSelect, the highlight objects and iconPosition), so it comes from
/// BaseSettingMenuScript.
/// </summary>
public class KeyBoardSettingMenuScript : BaseSettingMenuScript
{
    [SerializeField] private Sprite[] keyCodeIcon;
    [SerializeField] private GameObject upArrow;//UI箭頭向上
    [SerializeField] private GameObject downArrow;//UI箭頭向下
    /// <summary>
    /// Row of the highlight inside the visible window, 0 at the top; the absolute row is the view
    /// point's scroll step plus this value, as ScroolVauleChangedCheck computes.
    /// </summary>
    [SerializeField] private int iconRow;//目前第幾個icon在第幾行
    /// <summary>
    /// Its local y moves in steps of 43 from 50 at the top to 308, seven positions that
    /// ScrollBarPositionY and ViewPointPart translate into bar values and scroll steps.
    /// </summary>
    [SerializeField] private GameObject viewPointObj;//捲軸定位點
    [SerializeField] private Scrollbar scrollbar;//捲軸本體
    [SerializeField] private float _viewPointY;//捲軸定位點Y
    /// <summary>
    /// SetKey, WaitGetKeyInput and the return path all look up the SolratroKeyCodeIcon on this
    /// object's Image child without a null check.
    /// </summary>
    [SerializeField] private GameObject mouseClickObj;//儲存第一層選單所赴值的物件
    /// <summary>
    /// Encoded as 10 + row * 10 + column, so row 2 column 3 gives 33; mouse clicks pass ids in the
    /// same encoding.
    /// </summary>
    [SerializeField] private int mouseClickKeyNumber;//儲存按了哪個鍵
    /// <summary>
    /// While true, Update sends input to WaitGetKeyInput instead of ActionKey.
    /// </summary>
    [SerializeField] private bool isWaitInputKey;//是否需要輸入完成按鍵

    private void Awake()
    {
        hightLightUI_Now = hightLightUI[0];
        // Dictionary.Add throws on a key already present, so AddDictionary must run only once for
        // the same dictionary.
        AddDictionary();
    }

    void Start()
    {
        
    }

    private void OnDisable()
    {
        // Hiding the page resets the highlight, the scroll position and the target slot, so it
        // reopens at the first row.
        UIInitialize();
    }

    protected override void UIInitialize()
    {
        iconRow = 0;
        // A bar value of 1 is the top, matching the view point y of 50 set below.
        scrollbar.value = 1;
        base.UIInitialize();
        settingIcon.transform.localPosition = new Vector2(6, 44);
        viewPointObj.transform.localPosition = new Vector2(0, 50);
        mouseClickObj = firstObject[0];//一開始就機碼再W鍵上
    }


    /// <summary>
    /// While a capture is pending, ActionKey is skipped, so confirm and return are not treated as
    /// menu actions until the key has been taken or the capture cancelled.
    /// </summary>
    void Update()
    {
        IconMove();

        if (isWaitInputKey)
        {
            WaitGetKeyInput();
        }
        else
        {
            ActionKey();
        }

        ScrollbarEnable();
    }
    /// <summary>
    /// 如果尋求輸入時，鎖住捲軸的滑動
    /// </summary>
    private void ScrollbarEnable()
    {
        // Reads the shared static flag rather than isWaitInputKey, so the lock follows whatever
        // sets SolratroSystem.isSetKey.
        if (SolratroSystem.isSetKey)
        {
            scrollbar.interactable = false;
        }
        else
        {
            scrollbar.interactable = true;
        }
    }

    /// <summary>
    /// 向字典添加數值，並知道第幾個選項網哪裡移動
    /// </summary>
    protected override void AddDictionary()
    {
        // Keys are (row, column) for 13 rows: column 0 holds the row label from firstObject with
        // width 892, and columns 1 to 3 take consecutive blocks of 13 from secondObject with width
        // 250, so (row 2, column 3) maps to secondObject[28].
        for (int i = 0; i < 13; i++)
        {
            objectIcon.position = firstObject[i];
            objectIcon.width = 892;
            iconPosition.Add(new Vector2(i, 0), objectIcon);
        }
        for (int i = 0; i < 13; i++)
        {
            objectIcon.position = secondObject[i];
            objectIcon.width = 250;
            iconPosition.Add(new Vector2(i, 1), objectIcon);
        }
        for (int i = 0; i < 13; i++)
        {
            objectIcon.position = secondObject[i + 13];
            objectIcon.width = 250;
            iconPosition.Add(new Vector2(i, 2), objectIcon);
        }
        for (int i = 0; i < 13; i++)
        {
            objectIcon.position = secondObject[i + 26];
            objectIcon.width = 250;
            iconPosition.Add(new Vector2(i, 3), objectIcon);
        }
    }


    /// <summary>
    /// 查看在哪列Check
    /// </summary>
    private void IconRowCheck()
    {
        // Maps the slot's world y to a window row, each row being a narrow band just below 365,
        // 320, 277, 234, 191, 148 or 105; y = 318 gives row 1, and a y outside every band leaves
        // iconRow unchanged.
        if (mouseClickObj.transform.position.y > (365 - 10) && mouseClickObj.transform.position.y < 365)
        {
            iconRow = 0;
            return;
        }
        if (mouseClickObj.transform.position.y > (320 - 6) && mouseClickObj.transform.position.y < 320)
        {
            iconRow = 1;
            return;
        }
        if (mouseClickObj.transform.position.y > (277 - 6) && mouseClickObj.transform.position.y < 277)
        {
            iconRow = 2;
            return;
        }
        if (mouseClickObj.transform.position.y > (234 - 6) && mouseClickObj.transform.position.y < 234)
        {
            iconRow = 3;
            return;
        }
        if (mouseClickObj.transform.position.y > (191 - 6) && mouseClickObj.transform.position.y < 191)
        {
            iconRow = 4;
            return;
        }
        if (mouseClickObj.transform.position.y > (148 - 6) && mouseClickObj.transform.position.y < 148)
        {
            iconRow = 5;
            return;
        }
        if (mouseClickObj.transform.position.y > (105 - 6) && mouseClickObj.transform.position.y < 105)
        {
            iconRow = 6;
            return;
        }
    }


    /// <summary>
    /// 捲軸滑輪向下
    /// </summary>
    private void ScrollbarKeyDown()
    {
        // The highlight first walks down to window row 5; after that each step raises the view
        // point by 43 instead, until it reaches 351. Example: iconRow 5 with y 50 moves y to 93
        // and leaves iconRow at 5.
        if (iconRow < 5)
        {
            iconRow++;
            if (viewPointObj.transform.localPosition.y > 308 + 43)
            {
                viewPointObj.transform.localPosition = new Vector3(viewPointObj.transform.localPosition.x, viewPointObj.transform.localPosition.y + 43, viewPointObj.transform.localPosition.z);
            }
        }
        else if (iconRow >= 5 && viewPointObj.transform.localPosition.y < 308 + 43)
        {
            viewPointObj.transform.localPosition = new Vector3(viewPointObj.transform.localPosition.x, viewPointObj.transform.localPosition.y + 43, viewPointObj.transform.localPosition.z);
        }
    }


    /// <summary>
    /// 捲軸滑輪向上
    /// </summary>
    private void ScrollbarKeyUp()
    {
        // Mirror of ScrollbarKeyDown: the highlight climbs to window row 0 first, then each
        // further step lowers the view point by 43 until it is back at 50.
        if (iconRow > 0)
        {
            iconRow--;
            if (viewPointObj.transform.localPosition.y < 50)
            {
                viewPointObj.transform.localPosition = new Vector3(viewPointObj.transform.localPosition.x, viewPointObj.transform.localPosition.y + 43, viewPointObj.transform.localPosition.z);
            }
        }
        else if (iconRow <= 0 && viewPointObj.transform.localPosition.y > 50)
        {
            viewPointObj.transform.localPosition = new Vector3(viewPointObj.transform.localPosition.x, viewPointObj.transform.localPosition.y - 43, viewPointObj.transform.localPosition.z);
        }
    }


    private void IconMove()
    {
        // Up and down act only at the row level, with neither menu selected, and are clamped to
        // rows 0 to 12; a wheel turn counts as a cursor press.
        if (Singleton<SolratroInput>.Instance.UpCursor() || Input.mouseScrollDelta.y > 0)
        {//往上選
            if (firstMenuNumber > 0 && !firstMenuSelect && !secondMenuSelect)
            {
                firstMenuNumber -= 1;
                ScrollbarKeyUp();
                if (iconRow != 6) { IconPosition(); }//因為6要為透明所以不用移動
                // Runs after the view point has moved so the bar value matches its new y.
                ScrollBarPositionY();
            }
        }
        if (Singleton<SolratroInput>.Instance.DownCursor() || Input.mouseScrollDelta.y < 0)
        {//往下選
            if (firstMenuNumber < 13 - 1 && !firstMenuSelect && !secondMenuSelect)
            {
                firstMenuNumber += 1;
                ScrollbarKeyDown();
                if (iconRow != 0) { IconPosition(); }//0不移動
                ScrollBarPositionY();
            }
        }
        // Left and right act only inside an entered row with no slot selected, keeping the column
        // within 1 to 3; the return that follows keeps the other direction from also applying this
        // frame.
        if (Singleton<SolratroInput>.Instance.RightCursor() && secondMenuNumber < 3 && firstMenuSelect && !secondMenuSelect)
        {//往右選
            secondMenuNumber += 1;
            IconPosition();
            return;
        }
        if (Singleton<SolratroInput>.Instance.LeftCursor() && secondMenuNumber > 1 && firstMenuSelect && !secondMenuSelect)
        {//往左選
            secondMenuNumber -= 1;
            IconPosition();
            return;
        }
    }


    /// <summary>
    /// 讓標籤移動動畫到指定位址
    /// </summary>
    protected override void IconPosition()
    {
        // Both tweens last 0.1 s and use independent update, so they run on unscaled time and
        // still play while the time scale is 0.
        HightLightUI(firstMenuNumber);

        // Column 0 looks up the wide row label and columns 1 to 3 a key slot, as built in
        // AddDictionary.
        iconPosition.TryGetValue(new Vector2(firstMenuNumber, secondMenuNumber), out objectIcon);
        settingIcon.transform.DOMove(objectIcon.position.transform.position, 0.1f).SetUpdate(isIndependentUpdate: true);
        settingIcon.GetComponent<RectTransform>().DOSizeDelta(new Vector2(objectIcon.width, 111), 0.1f).SetUpdate(isIndependentUpdate: true);
        // The slot the highlight lands on becomes the target for SetKey and the later rebinding,
        // and its button id the one a second click must match.
        mouseClickObj = objectIcon.position;
        // ClickSecondMenu decodes this same formula, so the two must change together.
        mouseClickKeyNumber = 10 + firstMenuNumber * 10 + secondMenuNumber;
    }


    /// <summary>
    /// 設定按鍵
    /// </summary>
    private void SetKey()
    {
        // Arms a capture on mouseClickObj: its icon switches through SwitchRedSO, and from the
        // next Update input goes to WaitGetKeyInput.
        secondMenuSelect = true;
        mouseClickObj.transform.Find("Image").GetComponent<SolratroKeyCodeIcon>().SwitchRedSO();
        isWaitInputKey = true;
        SolratroSystem.isSetKey = true;
    }


    /// <summary>
    /// 等待設定按鍵
    /// </summary>
    private void WaitGetKeyInput()
    {
        // Scans every KeyCode value in enum order and takes the first one pressed this frame that
        // is not also the return button. The slot's icon decides through EnableIconNumber whether
        // the key can be shown; an accepted key is saved, a rejected Escape saves KeyCode.None and
        // clears the binding, and any other rejected key saves nothing but still ends the capture
        // and redraws the slot.
        if (isWaitInputKey && Input.anyKeyDown)
        {
            foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
            {//取得所有按鍵List
                if (Input.GetKeyDown(key) && !Singleton<SolratroInput>.Instance.ReturnButton())
                {
                    bool keySetState = mouseClickObj.transform.Find("Image").GetComponent<SolratroKeyCodeIcon>().EnableIconNumber((int)key);//取得圖示是否可以被切換
                    SolratroIconMode solratroIconMode = mouseClickObj.transform.Find("Image").GetComponent<SolratroKeyCodeIcon>().GetSolratroIconMode();//取得圖的模式
                    if (keySetState)
                    {
                        SaveInputDate(key, solratroIconMode);//存取資料
                    }
                    else if (!keySetState && key == KeyCode.Escape)//丟棄設定值
                    {
                        SaveInputDate(KeyCode.None, solratroIconMode);//存取資料
                    }
                    print((int)key);
                    secondMenuSelect = false;
                    mouseClickObj.transform.Find("Image").GetComponent<SolratroKeyCodeIcon>().GetIconNumber();
                    mouseClickObj.transform.Find("Image").GetComponent<SolratroKeyCodeIcon>().RefreshSize();
                    mouseClickObj.transform.Find("Image").GetComponent<SolratroKeyCodeIcon>().SwitchNormalSO();
                    isWaitInputKey = false;
                    SolratroSystem.isSetKey = false;
                    // One key per capture: a second key down in the same frame is not bound too.
                    break;
                }
                else if (Input.GetKeyDown(KeyCode.Escape))
                {
                    // When the current KeyCode is not taken but Escape is down, the capture is
                    // cancelled without saving, and the loop goes on scanning.
                    mouseClickObj.transform.Find("Image").GetComponent<SolratroKeyCodeIcon>().SwitchNormalSO();
                    secondMenuSelect = false;
                    isWaitInputKey = false;
                    SolratroSystem.isSetKey = false;
                }
            }
        }
    }


    /// <summary>
    /// The icon mode picks which action's array is written and the column picks the entry: columns
    /// 1 to 3 become indexes 0 to 2, so column 2 of a JumpKey slot writes JumpKey[1]. A mode with
    /// no case writes nothing but still reaches SaveInput.
    /// </summary>
    private void SaveInputDate(KeyCode currentKey ,SolratroIconMode solratroIconMode)
    {
        InputScriptableObject inputScriptableObject = Singleton<InitializationScenesScript>.Instance.InputScriptableObject;
        switch (solratroIconMode)
        {
            case SolratroIconMode.UpKey:
                Singleton<InitializationScenesScript>.Instance.InputScriptableObject.UpKey[secondMenuNumber - 1] = currentKey;
                break;
            case SolratroIconMode.DownKey:
                Singleton<InitializationScenesScript>.Instance.InputScriptableObject.DownKey[secondMenuNumber - 1] = currentKey;
                break;
            case SolratroIconMode.LeftKey:
                Singleton<InitializationScenesScript>.Instance.InputScriptableObject.LeftKey[secondMenuNumber - 1] = currentKey;
                break;
            case SolratroIconMode.RightKey:
                Singleton<InitializationScenesScript>.Instance.InputScriptableObject.RightKey[secondMenuNumber - 1] = currentKey;
                break;
            case SolratroIconMode.AttackKey:
                Singleton<InitializationScenesScript>.Instance.InputScriptableObject.AttackKey[secondMenuNumber - 1] = currentKey;
                break;
            case SolratroIconMode.JumpKey:
                Singleton<InitializationScenesScript>.Instance.InputScriptableObject.JumpKey[secondMenuNumber - 1] = currentKey;
                break;
            case SolratroIconMode.Skill1Key:
                Singleton<InitializationScenesScript>.Instance.InputScriptableObject.Skill1Key[secondMenuNumber - 1] = currentKey;
                break;
            case SolratroIconMode.Skill2Key:
                Singleton<InitializationScenesScript>.Instance.InputScriptableObject.Skill2Key[secondMenuNumber - 1] = currentKey;
                break;
            case SolratroIconMode.DashKey:
                Singleton<InitializationScenesScript>.Instance.InputScriptableObject.DashKey[secondMenuNumber - 1] = currentKey;
                break;
            case SolratroIconMode.SubAttackKey:
                Singleton<InitializationScenesScript>.Instance.InputScriptableObject.SubAttackKey[secondMenuNumber - 1] = currentKey;
                break;
            case SolratroIconMode.UseKey:
                Singleton<InitializationScenesScript>.Instance.InputScriptableObject.UseKey[secondMenuNumber - 1] = currentKey;
                break;
            case SolratroIconMode.SettingKey:
                Singleton<InitializationScenesScript>.Instance.InputScriptableObject.SettingKey[secondMenuNumber - 1] = currentKey;
                break;
            case SolratroIconMode.MenuKey:
                Singleton<InitializationScenesScript>.Instance.InputScriptableObject.MenuKey[secondMenuNumber - 1] = currentKey;
                break;
            default:
                break;
        }

        Singleton<SaveData>.Instance.SaveInput(inputScriptableObject);
    }


    /// <summary>
    /// 啟用選項
    /// </summary>
    private void ActionKey()
    {
        // Confirm on a row label (column 0, or 4) enters the row at column 1; confirm inside a row
        // arms a capture for the current slot, except at row 11 column 1, where it does nothing.
        if (Singleton<SolratroInput>.Instance.ConfirmButton())
        {
            if (!firstMenuSelect && (secondMenuNumber == 0 || secondMenuNumber == 4))
            {

                firstMenuSelect = true;
                secondMenuNumber = 1;
                IconPosition();
                return;
            }
            else if (!secondMenuSelect)
            {
                if (firstMenuNumber == 11 && secondMenuNumber == 1) { }
                else
                {
                    secondMenuSelect = true;
                    SetKey();
                }
                return;
            }
        }
        // Return goes back one level per press: first it drops a selected slot and resets its
        // icon, then it leaves the row and puts the highlight back on column 0.
        if (Singleton<SolratroInput>.Instance.ReturnButton())
        {
            if (secondMenuSelect)
            {
                secondMenuSelect = false;
                mouseClickObj.transform.Find("Image").GetComponent<SolratroKeyCodeIcon>().SwitchNormalSO();
                return;
            }
            else if (firstMenuSelect)
            {
                firstMenuSelect = false;
                secondMenuNumber = 0;
                IconPosition();
                return;
            }
        }
        if (firstMenuSelect && firstMenuNumber == 0)
        {//改按鍵時能不能向左或右選擇
            if (!Singleton<SolratroInput>.Instance.LeftCursor()) { Singleton<SolratroInput>.Instance.RightCursor(); }
        }
        else if (firstMenuSelect && firstMenuNumber == 4)
        {//選擇儲存時，不能向左或右選擇
            if (!Singleton<SolratroInput>.Instance.LeftCursor()) { Singleton<SolratroInput>.Instance.RightCursor(); }
            // Runs on every frame that row 4 stays entered with no capture pending.
            SaveSettingsDate();//儲存設定
        }
    }


    /// <summary>
    /// 儲存數值
    /// </summary>
    private void SaveSettingsDate()
    {
        // Persists the current bindings unchanged, through the same SaveInput call that
        // SaveInputDate uses.
        InputScriptableObject inputScriptableObject = Singleton<InitializationScenesScript>.Instance.InputScriptableObject;
        Singleton<SaveData>.Instance.SaveInput(inputScriptableObject);
    }


    // ------------------ ICON CHANGED ------------------ //


    /// <summary>
    /// bar位置
    /// </summary>
    private void ScrollBarPositionY()
    {
        // Matches only exact values: the float y is compared with the seven view point positions,
        // so y 93 after one scroll step gives 0.8, and any y off those steps leaves the bar
        // unchanged.
        switch (viewPointObj.transform.localPosition.y)
        {
            case 308:
                scrollbar.value = 0;
                break;
            case 265:
                scrollbar.value = 0.2f;
                break;
            case 222:
                scrollbar.value = 0.4f;
                break;
            case 179:
                scrollbar.value = 0.5f;
                break;
            case 136:
                scrollbar.value = 0.7f;
                break;
            case 93:
                scrollbar.value = 0.8f;
                break;
            case 50:
                scrollbar.value = 1f;
                break;
        }
    }
    /// <summary>
    /// 讀取捲軸的點Y
    /// </summary>
    public void BeginDrag()
    {
        _viewPointY = viewPointObj.transform.localPosition.y;
    }


    public void ScroolVauleChangedCheck()
    {
        // Scroll step plus window row gives the absolute row: y 136 (step 2) with iconRow 3
        // selects row 5. Nothing here moves the highlight or checks the 0 to 12 range.
        firstMenuNumber = ViewPointPart((int)viewPointObj.transform.localPosition.y) + iconRow;
    }


    /// <summary>
    /// 尋找在哪個部分
    /// </summary>
    /// <param name="positionY"></param>
    /// <returns></returns>
    private int ViewPointPart(int positionY)
    {
        // Inverse of ScrollBarPositionY's table: positions 43 apart from 50 give steps 0 to 6, and
        // any other y falls back to 0.
        switch (positionY)
        {
            case 50:
                return 0;
            case 93:
                return 1;
            case 136:
                return 2;
            case 179:
                return 3;
            case 222:
                return 4;
            case 265:
                return 5;
            case 308:
                return 6;
            default:
                return 0;
        }
    }


    /// <summary>
    /// 拖曳時改值
    /// </summary>
    public void DragScrollBarPosition()
    {
        // Snaps the view point to one of the seven positions by bands of the bar value, then
        // recomputes firstMenuNumber; 0.6 falls in (0.5, 0.7], giving y 136 and step 2. A value
        // between 0.9 and 1 matches no band and leaves the view point where it is.
        if (scrollbar.value >= 1)
        {
            // The two-argument Vector3 constructor sets z to 0.
            viewPointObj.transform.localPosition = new Vector3(viewPointObj.transform.localPosition.x, 50f);
            ScroolVauleChangedCheck();
        }
        else if (scrollbar.value <= 0.9f && scrollbar.value > 0.7f)
        {
            viewPointObj.transform.localPosition = new Vector3(viewPointObj.transform.localPosition.x, 93f);
            ScroolVauleChangedCheck();
        }
        else if (scrollbar.value <= 0.7f && scrollbar.value > 0.5f)
        {
            viewPointObj.transform.localPosition = new Vector3(viewPointObj.transform.localPosition.x, 136f);
            ScroolVauleChangedCheck();
        }
        else if (scrollbar.value <= 0.5f && scrollbar.value > 0.4f)
        {
            viewPointObj.transform.localPosition = new Vector3(viewPointObj.transform.localPosition.x, 179f);
            ScroolVauleChangedCheck();
        }
        else if (scrollbar.value <= 0.4f && scrollbar.value > 0.2f)
        {
            viewPointObj.transform.localPosition = new Vector3(viewPointObj.transform.localPosition.x, 222f);
            ScroolVauleChangedCheck();
        }
        else if (scrollbar.value <= 0.2f && scrollbar.value > 0f)
        {
            viewPointObj.transform.localPosition = new Vector3(viewPointObj.transform.localPosition.x, 265f);
            ScroolVauleChangedCheck();
        }
        else if (scrollbar.value <= 0)
        {
            viewPointObj.transform.localPosition = new Vector3(viewPointObj.transform.localPosition.x, 308f);
            ScroolVauleChangedCheck();
        }
    }


    /// <summary>
    /// 滑鼠輸入，可以直接選擇第一層標籤
    /// </summary>
    /// <param name="number"></param>
    public void MouseClickFirstMenu(int number)
    {
        // Ignored while a slot is selected or a key is being captured. The previous slot's icon is
        // reset first, and the empty catch swallows any exception there, such as a missing Image
        // child.
        if (!secondMenuSelect && !isWaitInputKey)
        {
            try
            {
                mouseClickObj.transform.Find("Image").GetComponent<SolratroKeyCodeIcon>().SwitchNormalSO();
            }
            catch { }
            firstMenuNumber = number;
            secondMenuNumber = 0;
            firstMenuSelect = false;
            secondMenuSelect = false;
            // IconPosition must run before IconRowCheck, because it moves mouseClickObj to the
            // clicked row's label, whose y IconRowCheck reads.
            IconPosition();
            IconRowCheck();
            return;
        }
    }


    /// <summary>
    /// 滑鼠輸入，按鍵設定
    /// </summary>
    /// <param name="number"></param>
    public void MouseClickSecondMenu(int number)
    {
        // number uses the slot id encoding. With no row entered, or inside a row with no slot
        // selected, a click moves the highlight to that slot; a click on the slot already
        // highlighted inside a row arms the capture.
        if (!firstMenuSelect && !secondMenuSelect)
        {
            ClickSecondMenu(number);
        }
        else if (firstMenuSelect)
        {
            if(mouseClickKeyNumber == number)
            {
                SetKey();
            }
            else if (!secondMenuSelect)
            {
                ClickSecondMenu(number);
            }
        }
    }
    private void ClickSecondMenu(int number)
    {
        // Decodes the id built in IconPosition: 33 minus 10 is 23, giving row 2 and column 3. The
        // click enters the row directly, without a confirm step.
        mouseClickKeyNumber = number;
        number -= 10;
        firstMenuNumber = number / 10;
        secondMenuNumber = number % 10;
        firstMenuSelect = true;
        IconPosition();
    }
}
