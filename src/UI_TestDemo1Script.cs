/*
 * Turns on one of six key icons when UIFunction receives the matching item ID: D_002 through D_007
 * map in order to keys 1 through 6, and any other ID is only logged. Icons are only ever shown,
 * never hidden, so a repeated ID changes nothing.
 */
using UnityEngine;

public class UI_TestDemo1Script : Singleton<UI_TestDemo1Script>
{
    [SerializeField] private UnityEngine.UI.Image _imageKey1, _imageKey2, _imageKey3, _imageKey4, _imageKey5, _imageKey6;

    public void UIFunction(string str)
    {
        print("执行检测：" + str);

        switch (str)
        {
            case "D_002":
                GetKey1();
                break;
            case "D_003":
                GetKey2();
                break;
            case "D_004":
                GetKey3();
                break;

            case "D_005":
                GetKey4();
                break;
            case "D_006":
                GetKey5();
                break;
            case "D_007":
                GetKey6();
                break;
        }

    }
    /// <summary>
    /// Each GetKey method only activates its icon's GameObject, so it can also be called directly.
    /// </summary>
    public void GetKey1()
    {
        _imageKey1.gameObject.SetActive(true);
    }   
    public void GetKey2()
    {
        _imageKey2.gameObject.SetActive(true);
    }   
    public void GetKey3()
    {
        _imageKey3.gameObject.SetActive(true);
    }   
    public void GetKey4()
    {
        _imageKey4.gameObject.SetActive(true);
    }   
    public void GetKey5()
    {
        _imageKey5.gameObject.SetActive(true);
    }   
    public void GetKey6()
    {
        _imageKey6.gameObject.SetActive(true);
    }
}
