using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 等待执行: runs a callback after the given seconds of real time, like awaiting a delay, but on
/// the frame loop (a coroutine on SolratroToolsAsync's object), so the callback may touch the
/// scene. Time.timeScale does not hold it back.
/// </summary>
public static class SolratroToolsAwait
{
    public static void Wait(float time, Action action)
    {
        Singleton<SolratroToolsAsync>.Instance.StartCoroutine(WaitAndRun(time, action));
    }

    private static IEnumerator WaitAndRun(float time, Action action)
    {
        yield return new WaitForSecondsRealtime(time);
        action();
    }
}
