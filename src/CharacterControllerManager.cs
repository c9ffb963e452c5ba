/*
 * Singleton hub of four multicast delegates. AddController subscribes a listener's open, close,
 * pause-open and pause-close actions, and the four methods below broadcast them to every
 * subscriber in subscription order.
 */
using UnityEngine;

public class CharacterControllerManager : Singleton<CharacterControllerManager>
{
    public UnityEngine.Events.UnityAction playerControllerOpen;
    public UnityEngine.Events.UnityAction playerControllerClose;
    public UnityEngine.Events.UnityAction PauseOpen;
    public UnityEngine.Events.UnityAction PauseClose;

    public bool stateWindowOpen;
    public bool optionsWindowOpen;
    /// <summary>
    /// Each call appends, so adding the same actions twice makes them run twice per broadcast.
    /// </summary>
    public void AddController(UnityEngine.Events.UnityAction OpenAction, UnityEngine.Events.UnityAction CloseAction,UnityEngine.Events.UnityAction PauseOpenAction, UnityEngine.Events.UnityAction PauseCloseAction)
    {
        playerControllerOpen += OpenAction;
        playerControllerClose += CloseAction;
        PauseOpen += PauseOpenAction;
        PauseClose += PauseCloseAction;
    }

    public void OpenController()
    {
        // With no subscribers the delegate is null and ?.Invoke makes the call a no-op.
        playerControllerOpen?.Invoke();
    }
    public void CloseController()
    {
        playerControllerClose?.Invoke();
    }
    public void PauseOpenController()
    {
        PauseOpen?.Invoke();
    }
    public void PauseCloseController()
    {
        PauseClose?.Invoke();
    }
}
