/*
 * Two test-level switch triggers built on EventTriggerScript. TestDemo1_1EventTriggerScript opens
 * a laser door once, when the item chosen by _index has a value other than 0, by playing the hide
 * animation and activating the transfer point. TestDemo1_RecoverAllTarEventTriggerScript wipes
 * test progress: it clears pickup and checkpoint keys in PlayerPrefs, zeroes the item records,
 * saves, and quits half a second later.
 */
using SolratroAdventure;
using UnityEngine;

public class TestDemo1_1EventTriggerScript : EventTriggerScript
{
    /// <summary>
    /// Latches true after the first opening, so later touches do not replay the animation.
    /// </summary>
    bool _isDoorOpen = false;
    [SerializeField] Animator targetlazer;
    [SerializeField] GameObject transPoint;
    [SerializeField] int _index = 0;

    public override void GetItem(GameObject Character)
    {
        // FaceToTrigger and AddFunction below run on every touch, whether or not the door opens.
        if (CheckCondition() == true && _isDoorOpen == false)
        {
            targetlazer.Play("DoorLazerHide");
            transPoint.SetActive(true);

            _isDoorOpen = true;

            print("激活开关");

            
        }
        FaceToTrigger(Character);

        AddFunction?.Invoke();
    }
    bool CheckCondition()
    {
        // _index 1 to 6 maps to D_002 to D_007. The test is "!= 0", so a new-game -1, and the -1
        // returned for a missing ID, both count as met; only 0 fails.
        switch(_index)
        {
            case 1:
                if (Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDGetValue("D_002") != 0)
                {
                    return true;
                }
                return false;
            case 2:
                if (Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDGetValue("D_003") != 0)
                {
                    return true;
                }
                return false;
            case 3:
                if (Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDGetValue("D_004") != 0)
                {
                    return true;
                }
                return false;
            case 4:
                if (Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDGetValue("D_005") != 0)
                {
                    return true;
                }
                return false;
            case 5:
                if (Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDGetValue("D_006") != 0)
                {
                    return true;
                }
                return false;
            case 6:
                if (Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDGetValue("D_007") != 0)
                {
                    return true;
                }
                return false;
            default:
                return false;
        }
    }
   
}
public class TestDemo1_RecoverAllTarEventTriggerScript : EventTriggerScript
{
    public override void GetItem(GameObject Character)
    {
        // Keys are cleared by writing empty strings: four numbered keys here, then 5 × 3 = 15 keys
        // in "i-j" form, then one more.
        for (int i = 1; i <= 4; i++)
        {
            PlayerPrefs.SetString("蜂蜜柚子茶" + i.ToString() + "号", "");
        }
        for (int i = 1; i <= 5; i++)
        {
            for (int j = 1; j <= 3; j++)
            {
                PlayerPrefs.SetString("蜂蜜柚子茶" + i + "-" + j + "号", "");
            }
        }
        PlayerPrefs.SetString("蜂蜜柚子茶Leo号", "");
        // Clears 601 coin keys, numbered 0 through 600.
        for (int i = 0; i <= 600; i++)
        {
            try { PlayerPrefs.SetString("测试场地金币" + i.ToString() + "号", ""); }
            catch { }
        }
        PlayerPrefs.SetString("测试红色门禁卡1号", "");
        PlayerPrefs.SetString("测试橙色门禁卡2号", "");
        PlayerPrefs.SetString("测试黄色门禁卡3号", "");
        PlayerPrefs.SetString("测试绿色门禁卡4号", "");
        PlayerPrefs.SetString("测试青色门禁卡5号", "");
        PlayerPrefs.SetString("测试蓝色门禁卡6号", "");

        // The checkpoint position, checkpoint name and camera bounds are reset to zero or null.
        PlayerPrefs.SetFloat("SceneRelifePositionX", 0);
        PlayerPrefs.SetFloat("SceneRelifePositionY", 0);
        PlayerPrefs.SetFloat("SceneRelifePositionZ", 0);
        PlayerPrefs.SetString("ScenecheckPointName", null);

        PlayerPrefs.SetFloat("SceneRelifeCameraAreaTop", 0);
        PlayerPrefs.SetFloat("SceneRelifeCameraAreaBottom", 0);
        PlayerPrefs.SetFloat("SceneRelifeCameraAreaLeft", 0);
        PlayerPrefs.SetFloat("SceneRelifeCameraAreaRight", 0);

        // Values are set to 0, not the -1 of a new game; with 0, the door checks for D_002 to
        // D_007 fail. SelectDataForIDSetValue does not save, so the SaveDataButton call below
        // persists these values.
        Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDSetValue("D_001", 0);
        Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDSetValue("D_002", 0);
        Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDSetValue("D_003", 0);
        Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDSetValue("D_004", 0);
        Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDSetValue("D_005", 0);
        Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDSetValue("D_006", 0);
        Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDSetValue("D_007", 0);
        Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDSetValue("D_008", 0);
        Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDSetValue("D_S001", 0);
        Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDSetValue("D_S002", 0);
        Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDSetValue("D_S003", 0);
        Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDSetValue("D_S004", 0);
        Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDSetValue("D_S005", 0);
        Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDSetValue("D_S006", 0);
        Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDSetValue("D_S007", 0);
        Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDSetValue("D_S008", 0);
        Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDSetValue("D_S009", 0);
        Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDSetValue("D_S010", 0);
        // For i = 10 the ID built is "D_S0010", so D_S010 gets its own call below. Each matching
        // call also saves.
        for(int i=1;i<=10;i++)
        {
            Singleton<ItemActionGroupSystem>.Instance.UpdateShowItemForIDGetIndex("D_S00"+i.ToString(), false);
        }
        Singleton<ItemActionGroupSystem>.Instance.UpdateShowItemForIDGetIndex("D_S010", false);

        PlayerPrefs.SetInt("DefaultBackgroundMusic", 0);

        Singleton<ItemActionGroupSystem>.Instance.SaveDataButton();
        // Quitting is deferred 0.5 seconds through SolratroToolsAsync. In the Unity Editor,
        // Application.Quit has no effect.
        Singleton<SolratroToolsAsync>.Instance.SolratroWait(0.5f, () => {
             Application.Quit();
        });
    }

}
