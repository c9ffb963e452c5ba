/*
 * Runs the title screen and its three-item main menu. Awake starts a 2-second wait, after which
 * any key hides the prompt and shows the menu. Up and down move the selection between 0 and 2,
 * slide the container 85 units per step and repaint the buttons and flash points. Confirming on
 * item 1 opens settings through SettingManager, and Escape closes them; both calls go to
 * SettingManager.Active.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MainMenuManager : Singleton<MainMenuManager>
{
    /// <summary>
    /// Turned on by the wait that Awake starts, and turned off by the first key press, so the
    /// prompt is handled only once.
    /// </summary>
    [SerializeField] private bool isStartState;//开始状态
    [SerializeField] private GameObject pressAnyTitle;//Any键提示
    [SerializeField] private GameObject mainMenu;//主界面
    [SerializeField] private GameObject mainMenuContainer;//主菜单容器
    [SerializeField] private bool isMainMenuShow;//主菜单是否显示
    /// <summary>
    /// Selected item, kept between 0 and 2 by Update: 0 continue, 1 settings, 2 exit.
    /// </summary>
    [SerializeField] private int menuCount;//菜单数量
    [SerializeField] private Sprite[] sprites;//.0未选中，1选中背景图
    [SerializeField] private Button[] buttons;//0继续，1设置，2退出按钮
    [SerializeField] private GameObject[] flashPoint;//0继续，1设置，2退出闪光
    [SerializeField] private bool isSettingMenuShow;//设置菜单是否显示
    // Start is called before the first frame update
    private void Awake()
    {
        // Keys pressed during the first 2 seconds do not open the menu.
        SolratroToolsAwait.Wait(2f, SetIsStartStateTrue);
        // Paints the starting selection from the serialized menuCount; a value outside 0 to 2
        // paints nothing.
        SelectMenuButtonColorChanged();
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (isStartState && Input.anyKeyDown)
        {
            PressAnyKeyToStart();
        }
        // Navigation stops while settings are open, so up and down keys there do not move this
        // menu.
        if (isMainMenuShow && !isSettingMenuShow)
        {
            if (Singleton<SolratroInput>.Instance.DownKeyDown())
            {
                // At item 2 a down press only repaints. The tween target is read from the current
                // position, so a press made during a running 0.1 s tween adds 85 to the in-between
                // y.
                if (menuCount < 2)
                {
                    menuCount++;
                    mainMenuContainer.transform.DOMoveY(mainMenuContainer.transform.position.y + 85, 0.1f);
                }
                SelectMenuButtonColorChanged();
            }
            if (Singleton<SolratroInput>.Instance.UpKeyDown())
            {
                if (menuCount > 0)
                {
                    menuCount--;
                    mainMenuContainer.transform.DOMoveY(mainMenuContainer.transform.position.y - 85, 0.1f);
                }
                SelectMenuButtonColorChanged();
            }
        }

        // Checked even before the menu shows, but ActionKeys itself requires isMainMenuShow.
        if (Singleton<SolratroInput>.Instance.JumpKeyDown() || Input.GetKeyDown(KeyCode.Return))
        {
            ActionKeys();
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            EscapeKeys();
        }
    }

    /// <summary>
    /// Esc键
    /// </summary>
    private void EscapeKeys()
    {
        // Escape does nothing while SolratroSystem.isSetKey is true, so a key being rebound can
        // take Escape without closing the settings.
        if (isMainMenuShow && isSettingMenuShow && !(SolratroSystem.isSetKey))
        {
            // Cleared before Active so that menu navigation resumes.
            isSettingMenuShow = false;
            Singleton<SettingManager>.Instance.Active();
        }
    }
    /// <summary>
    /// 活动键
    /// </summary>
    private void ActionKeys()
    {
        
        // Only the settings item responds; items 0 and 2 have no action here.
        if (isMainMenuShow && !(isSettingMenuShow) && menuCount == 1)
        {
            isSettingMenuShow = true;
            Singleton<SettingManager>.Instance.Active();
        }
    }
    /// <summary>
    /// 选择了的按键颜色变换
    /// </summary>
    private void SelectMenuButtonColorChanged()//按键颜色变化
    {
        // The selected button gets sprites[1] and the others sprites[0]; a menuCount outside 0 to
        // 2 leaves sprites and flash points unchanged.
        if (menuCount == 0)
        {
            buttons[0].image.sprite = sprites[1];
            buttons[1].image.sprite = sprites[0];
            buttons[2].image.sprite = sprites[0];
            FlashPointChanged(0);
        }
        else if (menuCount == 1)
        {
            buttons[0].image.sprite = sprites[0];
            buttons[1].image.sprite = sprites[1];
            buttons[2].image.sprite = sprites[0];
            FlashPointChanged(1);
        }
        else if (menuCount == 2)
        {
            buttons[0].image.sprite = sprites[0];
            buttons[1].image.sprite = sprites[0];
            buttons[2].image.sprite = sprites[1];
            FlashPointChanged(2);
        }
    }

    /// <summary>
    /// 菜单选择按键周围的效果变换
    /// </summary>
    /// <param name="number"></param>
    private void FlashPointChanged(int number)
    {
        // Turns all three off before turning the chosen one on, so only one shows; number must be
        // 0 to 2.
        for(int i=0;i<3;i++)
        {
            flashPoint[i].SetActive(false);
        }
        flashPoint[number].SetActive(true);
    }
    /// <summary>
    /// 设置为开始态
    /// </summary>
    private void SetIsStartStateTrue()
    {
        isStartState = true;
    }
    /// <summary>
    /// 任意键以开始
    /// </summary>
    private void PressAnyKeyToStart()
    {
        pressAnyTitle.SetActive(false);
        isStartState = false;
        mainMenu.SetActive(true);
        isMainMenuShow = true;
    }
}
