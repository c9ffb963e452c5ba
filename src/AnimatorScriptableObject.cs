/*
 * Editor-created asset that only holds an array of runtime animator controllers.
 */
using UnityEngine;

[CreateAssetMenu(menuName ="SolratroTools/Animator/AnimatorSO")]
public class AnimatorScriptableObject : ScriptableObject
{
    public RuntimeAnimatorController[] animatorController;
}
