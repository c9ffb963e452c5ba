// Build index 2, the pause menus: the manager that
// opens the state menu on Tab and the options on Escape. The windows themselves are the prefabs
// "MenuWin/UI_Mode1Menu" and "NewSettingWin/Setting" that SettingManager instantiates under "Canvas".
using UnityEngine;

namespace Player
{
    public static partial class PlayRoom
    {
        static partial void BuildMenus()
        {
            new GameObject("OptionsMenuControllerManager").AddComponent<OptionsMenuControllerManager>();
        }
    }
}
