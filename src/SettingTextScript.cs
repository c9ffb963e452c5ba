/*
 * Sets a TextMeshPro label from settingText according to the game's Language setting, fetching the
 * label on first use if none is assigned.
 */
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem.Switch;
using UnityEngine.TextCore.LowLevel;


public class SettingTextScript : MonoBehaviour
{
    [SerializeField] protected string[] settingText;
    [SerializeField] protected TextMeshProUGUI text;


    public virtual void ReloadText()
    {
        if (text==null)
        {
            text = GetComponent<TextMeshProUGUI>();
        }
        
        // Language 0 uses entry 0 and Language 1 uses entry 1; any other value leaves the text
        // unchanged.
        switch (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language)
        {
            case 0:
                text.text = settingText[0];
                break;
            case 1:
                text.text = settingText[1];
                break;
        }
    }
}
