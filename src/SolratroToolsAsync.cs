using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 延时执行: runs a callback after the given seconds of game time, on the frame loop, as a
/// coroutine on this object. The wait follows Time.timeScale, so it stops while the game is paused,
/// and it ends with the scene that holds this object.
/// </summary>
public class SolratroToolsAsync : Singleton<SolratroToolsAsync>
{
    public void SolratroWait(float time, Action action)
    {
        StartCoroutine(WaitAndRun(time, action));
    }

    private IEnumerator WaitAndRun(float time, Action action)
    {
        yield return new WaitForSeconds(time);
        action();
    }
}
