/*
 * Shared base for the settings menus. It keeps a two-level cursor made of a row number, a column
 * number and two select flags. A dictionary maps each (row, column) pair to a target object and a
 * cursor width. A set of highlight objects is switched so that the last one chosen is shown.
 * Derived menus fill the dictionary in AddDictionary. UIInitialize then snaps the cursor to (0,
 * 0), and IconPosition tweens it after each move.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG;
using DG.Tweening;
using TMPro;

public class BaseSettingMenuScript : MonoBehaviour
{
    [SerializeField]
    protected GameObject settingIcon;
    [SerializeField]
    protected int firstMenuNumber;//第一个选择什么菜单
    [SerializeField]
    protected int secondMenuNumber;//第二个选择什么菜单
    [SerializeField]
    protected bool firstMenuSelect;//选择第一个菜单
    [SerializeField]
    protected bool secondMenuSelect;//选择第二个菜单
    public bool FirstMenuSelect { get { return firstMenuSelect; } } //让其他类不通过Input访问菜单开关

    public bool SecondMenuSelect { get { return secondMenuSelect; } } //让其他类不通过Input访问菜单开关
    /// <summary>
    /// Reused as the out target of every dictionary lookup; its position and width then drive the
    /// cursor.
    /// </summary>
    protected IconPosition objectIcon;//方便选中的内容存储

    //设置光标位置
    protected Dictionary<Vector2, IconPosition> iconPosition = new Dictionary<Vector2, IconPosition>();//字典储存

    //初始化光标位置数据
    [SerializeField]
    protected float firstSize;//第一个菜单的光标大小
    [SerializeField]
    protected float[] secondSize;//第二个菜单的光标大小
    [SerializeField]
    protected GameObject[] firstObject;//第一个菜单的游戏对象
    [SerializeField]
    protected GameObject[] secondObject;//第二个菜单的游戏对象

    //菜单光标变化
    [SerializeField]
    protected GameObject[] hightLightUI;//仅数组游戏对象
    /// <summary>
    /// Must be assigned before UIInitialize or HightLightUI runs, since both deactivate it before
    /// doing anything else.
    /// </summary>
    protected GameObject hightLightUI_Now;//获取最后一次删除的hightLightUI里的物体。

    //初始化状态
    protected bool _initializeComplete;//初始化完成状态

    //文字显示区域
    [SerializeField]
    protected TextMeshProUGUI textMesh;

    //鼠标操作数值
    protected int mouseKey;

    void Start()
    {

    }
    //初始赋值
    //UI初始化
    public virtual void BaseAwake()
    {
    }

    protected virtual void AddDictionary()
    {

    }
    protected virtual void UIInitialize()
    {
        //光标位置初始化
        firstMenuNumber = 0;
        secondMenuNumber = 0;

        // Key (0, 0) must already be in the dictionary, or objectIcon.position is unset when the
        // next line reads it.
        iconPosition.TryGetValue(new Vector2(firstMenuNumber, secondMenuNumber), out objectIcon);
        settingIcon.transform.position = objectIcon.position.transform.position;
        // Snaps without a tween and uses firstSize instead of the entry's width; the height is
        // fixed at 111 here and in IconPosition.
        settingIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(firstSize, 111f);
        //菜单光标初始化
        hightLightUI_Now.SetActive(false);
        hightLightUI_Now = hightLightUI[0];
        hightLightUI_Now.SetActive(true);

        //菜单选择状态初始化
        firstMenuSelect = false;
        secondMenuSelect = false;
    }
    protected virtual void IconPosition()
    {
        //控制菜单光标
        HightLightUI(firstMenuNumber);
        iconPosition.TryGetValue(new Vector2(firstMenuNumber, secondMenuNumber), out objectIcon);
        // SetUpdate(true) makes both 0.1-second tweens ignore Time.timeScale, so the cursor still
        // moves when the time scale is zero.
        settingIcon.transform.DOMove(objectIcon.position.transform.position, 0.1f).SetUpdate(true);
        settingIcon.GetComponent<RectTransform>().DOSizeDelta(new Vector2(objectIcon.width, 111), 0.1f).SetUpdate(true);
    }

    void Update()
    {

    }

    //菜单光标显示
    protected virtual void HightLightUI(int number)
    {
        // Turning the old highlight off before the new one on leaves exactly one shown, also when
        // number is the current index.
        hightLightUI_Now.SetActive(false);
        hightLightUI[number].SetActive(true);
        hightLightUI_Now = hightLightUI[number];
    }

    //鼠标悬浮，菜单光标修改
    public void MouseEnterHightLightChanged(int number)
    {
        HightLightUI(number);
        print("鼠标选中该区域" + number);
    }
    //ui活动状态
    public void OnShow()
    {

    }
}
