/*
 * Chains each SettingTextScript's ReloadText into dSettingText at Awake, so one call refreshes
 * every listed label; an empty array leaves the delegate null.
 */
using TMPro;
using UnityEngine;
public class SettingTextDelegate : MonoBehaviour
{
    public DSettingText dSettingText;
    [SerializeField] SettingTextScript[] settingTextScripts; //用於類別陣列宣告

    private void Awake()
    {
        AddDelegate();
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void AddDelegate()
    {
        for (int i = 0; i < settingTextScripts.Length; i++)
        {
            dSettingText += settingTextScripts[i].ReloadText;
        }
    }
}
