/*
 * Game settings asset: a language index plus toggles for screen shake, flashing and gamepad
 * vibration, which SaveData stores as GameSet.json.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SolratroTools/Set/GameSet")]
public class GameSetScriptableObject : ScriptableObject
{
    public int Language;//语言选择
    public bool ScreenShake;//震屏
    public bool ScreenFlash;//闪烁
    public bool GamepadShake;//手柄震动
    
}
