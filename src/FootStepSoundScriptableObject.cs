/*
 * Ground surface kinds, plus an asset holding an array of footstep sound objects.
 */
using UnityEngine;

public enum FootStepGround
{
    Ice,//冰块
    Ground,//地面
    Grass//草地
}
[CreateAssetMenu(menuName = "SolratroTools/Set/FootStepSound")]

public class FootStepSoundScriptableObject : ScriptableObject
{
    public GameObject[] stepSoundGround;
}
