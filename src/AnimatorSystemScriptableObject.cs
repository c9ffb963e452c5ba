/*
 * Groups AnimatorScriptableObject assets into one array per body part or feature, from head to
 * tail, plus a default body set. Each entry is itself an asset holding an array of controllers, so
 * every slot is a list of lists. The headers only lay out the inspector and change nothing at
 * runtime.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SolratroTools/Animator/AnimatorSystem")]
public class AnimatorSystemScriptableObject : ScriptableObject
{
    [Header("-------------Head头------------------")]
    [SerializeField] public AnimatorScriptableObject[] head;
    [Header("-------------chest胸------------------")]
    [SerializeField] public AnimatorScriptableObject[] chest;
    [Header("-------------legs腿------------------")]
    [SerializeField] public AnimatorScriptableObject[] legs;
    [Header("-------------feet脚------------------")]
    [SerializeField] public AnimatorScriptableObject[] feet;
    [Header("-------------face脸饰------------------")]
    [SerializeField] public AnimatorScriptableObject[] face;
    [Header("-------------neck颈部------------------")]
    [SerializeField] public AnimatorScriptableObject[] neck;
    [Header("-------------back背部------------------")]
    [SerializeField] public AnimatorScriptableObject[] backA;
    /// <summary>
    /// backB has no header of its own, so the inspector shows it under the back header together
    /// with backA.
    /// </summary>
    [SerializeField] public AnimatorScriptableObject[] backB;
    [Header("-------------emote表情------------------")]
    [SerializeField] public AnimatorScriptableObject[] emote;
    [Header("-------------tail尾巴------------------")]
    [SerializeField] public AnimatorScriptableObject[] tail;
    /// <summary>
    /// The default body set sits apart from the equipment slots under its own header.
    /// </summary>
    [Header("-------------默认身体样式------------------")]
    [SerializeField] public AnimatorScriptableObject[] defaultBody;
}
