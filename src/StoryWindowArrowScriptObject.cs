/*
 * Holds animator controllers for the story window arrow, set in the Inspector.
 */
using UnityEngine;
using DG;
using DG.Tweening;
using TMPro;

[CreateAssetMenu(menuName = "SolratroTools/Text/StoryArrowAnimator")]
public class StoryWindowArrowScriptObject : ScriptableObject
{
    [SerializeField]
    private RuntimeAnimatorController[] arrowAnimator;
}
