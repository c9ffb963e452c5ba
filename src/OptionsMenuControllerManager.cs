/*
 * Tab toggles pause. It fires the pause callbacks through CharacterControllerManager, sets
 * Time.timeScale, records stateWindowOpen and refreshes the menu windows.
 */
using UnityEngine;

public class OptionsMenuControllerManager : Singleton<OptionsMenuControllerManager>
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            // Only a timescale of exactly 1 counts as running; any other value, such as 0.5, is
            // treated as paused and set back to 1.
            if (Time.timeScale == 1)
            {
                CharacterControllerManager.Instance.PauseCloseController();
                Time.timeScale = 0;
                CharacterControllerManager.Instance.stateWindowOpen = true;
                SettingManager.Instance.ActiveMenuWindows();
            }
            else
            {
                CharacterControllerManager.Instance.PauseOpenController();
                Time.timeScale = 1;
                CharacterControllerManager.Instance.stateWindowOpen = false;
                SettingManager.Instance.ActiveMenuWindows();
            }
        }
    }
}
