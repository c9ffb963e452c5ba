/*
 * Display settings: resolution width and height, fullscreen, post-processing and 2D light
 * switches, and refresh rate.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "SolratroTools/Set/Resolution")]

public class ResolutionScriptableObject : ScriptableObject
{
    //分辨率，x与y
    public int resolutionX;
    public int resolutionY;
    //全屏与窗口
    public bool FullScreen;
    //屏幕后处理
    public bool PostProcessing;
    //2d灯光
    public bool Light2D;
    //帧率
    public float ScreenRefreshRate;
}
