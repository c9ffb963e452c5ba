/*
 * Creates the settings window and the menu window on first use from prefabs loaded through
 * Resources, places them under the scene's Canvas and shows or hides them. The first creation also
 * moves this object under the Canvas at (480, 270), and later calls centre the window on that
 * parent. Open flags record each window's state, and WindowsActive mirrors the settings flag into
 * CharacterControllerManager. ClosedConditionsCheck reports whether the open window is at its top
 * menu level.
 */
using UnityEngine;

public class SettingManager : Singleton<SettingManager>
{
    public GameObject settingWinObj;
    public GameObject _menuWinObj;
    public bool setwinOpenState;
    public bool menuwinOpenState;

    private GameObject localSettingObj;
    private GameObject localMenuObj;

    /// <summary>
    /// Called with false by the Escape handler; this class itself adds no handler.
    /// </summary>
    public System.Action<bool> _SetWindowsAction;

    public override void Initialization()
    {
      
    }

    /// <summary>
    /// 生成UI_Menu的窗口
    /// </summary>
    public void ActiveMenuWindows()
    {
        // The first call only creates the menu, which starts open; visibility toggles from the
        // second call on.
        if (_menuWinObj == null)
        {
            CreatMenuWin();
            return;
        }

        localMenuObj.transform.position = new Vector3(transform.parent.position.x, transform.parent.position.y, 0);

        if (menuwinOpenState)
        {
            menuwinOpenState = false;
            localMenuObj.SetActive(false);
        }
        else
        {
            menuwinOpenState = true;
            localMenuObj.SetActive(true);
        }
    }

    /// <summary>
    /// 創建UI_Menu的窗口
    /// </summary>
    private void CreatMenuWin()
    {
        transform.parent = GameObject.Find("Canvas").transform;
        transform.position = new Vector3(480, 270, 0);
        _menuWinObj = Resources.Load<GameObject>("MenuWin/UI_Mode1Menu");
        
        localMenuObj = Instantiate(_menuWinObj, new Vector3(transform.parent.position.x, transform.parent.position.y, 0), Quaternion.identity);
        localMenuObj.transform.parent = transform.parent;

        menuwinOpenState = true;
        print(transform.parent.position.x);
    }


    /// <summary>
    /// 生成Setting窗口
    /// </summary>
    public void Active()
    {
        // Creation and toggling happen in the same call, so the first call both creates the window
        // and shows it, setting setwinOpenState.
        if (settingWinObj == null)
        {
            CreatSettingWin();
        }

        if (setwinOpenState)
        {
            setwinOpenState = false;
            localSettingObj.SetActive(false);
        }
        else
        {
            setwinOpenState = true;
            localSettingObj.SetActive(true);
        }
    }

    private void Update()
    {
        AddCloseWindowsForUI_Menu();
    }

    private void AddCloseWindowsForUI_Menu()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape fires _SetWindowsAction only outside a story sequence and only while
            // CharacterControllerManager reports both the options and the state window open.
            if (!Singleton<StoryTextSystem>.Instance.storySystemActive)
            {
                if (Singleton<CharacterControllerManager>.Instance.optionsWindowOpen && Singleton<CharacterControllerManager>.Instance.stateWindowOpen)
                {
                    _SetWindowsAction.Invoke(false);
                }
            }
        }
    }

    /// <summary>
    /// UI_Menu 窗口打開設定用物件
    /// </summary>
    public void WindowsActive(bool _vaule)
    {
        // Sets an explicit state instead of toggling, keeping setwinOpenState and
        // CharacterControllerManager.optionsWindowOpen equal to the window's active state.
        if (settingWinObj == null)
        {
            CreatSettingWin();
        }

        localSettingObj.transform.position = new Vector3(transform.parent.position.x, transform.parent.position.y, 0);
        Singleton<CharacterControllerManager>.Instance.optionsWindowOpen = _vaule;
        setwinOpenState = _vaule;
        localSettingObj.SetActive(_vaule);
    }


    /// <summary>
    /// 創建Setting窗口
    /// </summary>
    private void CreatSettingWin()
    {
        transform.parent = GameObject.Find("Canvas").transform;
        transform.position = new Vector3(480, 270, 0);
        // settingWinObj holds the loaded prefab, and being non-null is what marks the window as
        // created; the live copy is localSettingObj.
        settingWinObj = Resources.Load<GameObject>("NewSettingWin/Setting");
        localSettingObj = Instantiate(settingWinObj, new Vector3(transform.parent.position.x, transform.parent.position.y, 0), Quaternion.identity);
        localSettingObj.transform.parent = transform.parent;
        print(transform.parent.position.x);
    }


    /// <summary>
    /// 查看設定面板是否正常
    /// </summary>
    /// <returns></returns>
    public bool ClosedConditionsCheck()
    {
        // The settings window takes priority: while it is open the result is true only if none of
        // the four tab pages has FirstMenuSelect set. Otherwise an open menu window decides, and
        // with neither open the result is false.
        if (settingWinObj != null && Singleton<SettingManager>.Instance.setwinOpenState)
        {
            if (!localSettingObj.GetComponent<SettingScript>().SettingsLaber[0].GetComponent<BaseSettingMenuScript>().FirstMenuSelect &&
                !localSettingObj.GetComponent<SettingScript>().SettingsLaber[1].GetComponent<BaseSettingMenuScript>().FirstMenuSelect &&
                !localSettingObj.GetComponent<SettingScript>().SettingsLaber[2].GetComponent<BaseSettingMenuScript>().FirstMenuSelect &&
                !localSettingObj.GetComponent<SettingScript>().SettingsLaber[3].GetComponent<BaseSettingMenuScript>().FirstMenuSelect)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        if (Singleton<SettingManager>.Instance.menuwinOpenState)
        {
            if (!localMenuObj.GetComponent<UI_ModeBaseMenuScript>().FirstMenuSelect)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }
}
