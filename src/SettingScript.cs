/*
 * Runs the settings window's tab pages: the page buttons cycle through the four entries in
 * SettingsLaber, hiding all of them and then showing one. Before each switch it refreshes every
 * label through settingTextDelegate and calls OnShow on the first three pages through
 * settingDelegate. Page switching is blocked while SolratroSystem.isSetKey marks a key capture.
 */
using UnityEngine;


public class SettingScript : Singleton<SettingScript>
{
    [SerializeField] public GameObject[] SettingsLaber;//0聲音，1遊戲，2影像，3鍵盤
    private SettingDelegate settingDelegate;//委託
    private int laberCount = new int();//目前這是哪個標籤
    [SerializeField]
    GameObject _settingCanvas;//這個物件

    [SerializeField] SettingTextDelegate settingTextDelegate;
    /// <summary>
    /// Only the first three pages get BaseAwake, and all labels are filled once here.
    /// </summary>
    private void Awake()
    {
        SettingsLaber[0].GetComponent<SoundSettingMenuScript>().BaseAwake();
        SettingsLaber[1].GetComponent<GameSettingMenuScript>().BaseAwake();
        SettingsLaber[2].GetComponent<ViewSettingMenuScript>().BaseAwake();
        settingTextDelegate.dSettingText();
    }

    void Start()
    {
        GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        print("刷新分辨率");
        var _settingObj= Singleton<InitializationScenesScript>.Instance;
        AddDelegate();
        // Pages 1 and 2 are hidden here; laberCount starts at 0, the page left visible.
        SettingsLaber[1].SetActive(false);
        SettingsLaber[2].SetActive(false);
    }

    private void OnEnable()
    {
        transform.localScale = new Vector3(1,1,1);
    }


    void Update()
    {
        LaberChanged();
    }

    /// <summary>
    /// Index 3 has no OnShow subscription, so switching pages calls OnShow only on pages 0 to 2.
    /// </summary>
    private void AddDelegate()
    {
        settingDelegate += SettingsLaber[0].GetComponent<SoundSettingMenuScript>().OnShow;
        settingDelegate += SettingsLaber[1].GetComponent<GameSettingMenuScript>().OnShow;
        settingDelegate += SettingsLaber[2].GetComponent<ViewSettingMenuScript>().OnShow;
    }


    private void CloseSettingWindows()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !SolratroSystem.isSetKey)
        {
            gameObject.SetActive(false);
        }
    }


    private void LaberChanged()
    {
        if (Singleton<SolratroInput>.Instance.LastPageButton() && !SolratroSystem.isSetKey)
        {
            LaberLeftShow();
        }
        else if (Singleton<SolratroInput>.Instance.NextPageButton() && !SolratroSystem.isSetKey)
        {
            LaberRightShow();
        }
    }


    private void LaberLeftShow()
    {
        settingTextDelegate.dSettingText();
        settingDelegate();
        LaberClose();
        // The index wraps: left from 0 goes to 3, and right from 3 goes back to 0.
        if (laberCount == 0){laberCount = 3;}
        else{laberCount -= 1;}
        SettingsLaber[laberCount].SetActive(true);
    }


    private void LaberRightShow()
    {
        settingTextDelegate.dSettingText();
        settingDelegate();
        LaberClose();
        if (laberCount == 3) { laberCount = 0; }
        else { laberCount += 1; }
        SettingsLaber[laberCount].SetActive(true);
    }


    private void LaberClose()
    {
        for (int i = 0; i < 4; i++){SettingsLaber[i].SetActive(false);}
    }
}
