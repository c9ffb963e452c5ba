/*
 * Plays a random footstep clip through the shared sound effect manager, picking from sound groups
 * held in a list. Group 0 is used for walking steps and group 1 for running steps. When the flag
 * is set, Start appends the character's own step groups to the list, so they come after any groups
 * already assigned in the Inspector.
 */
using System.Collections.Generic;
using UnityEngine;
using SolratroAdventure;

/// <summary>
/// 这个脚本需要放在有渲染的角色上，监测角色目前挂载的贴图
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class FootStepSoundScript : MonoBehaviour
{
    [Header("脚步声音组")]
    [SerializeField]
    protected List<FootStepSoundScriptableObject> stepSoundGround;

    [Header("是否启用角色脚本上的音源")]
    [SerializeField]
    protected bool _isUseCharacterFootStepSound;

    [SerializeField]
    protected Character character;

    private void Start()
    {
        if (_isUseCharacterFootStepSound)
        {
            for (int i = 0; i < character.stepSoundGround.Length; i++)
            {
                stepSoundGround.Add(character.stepSoundGround[i]);
            }
        }
    }

    public void PlayFootStepSound()
    {
        // The clip index runs from 0 to Length minus 1, because the int overload of Random.Range
        // excludes its upper bound.
        SoundEffectManager.Instance.PlaySoundEffect(stepSoundGround[0].stepSoundGround[Random.Range(0, stepSoundGround[0].stepSoundGround.Length)]);
    }

    public void PlayFootRunStepSound()
    {
        SoundEffectManager.Instance.PlaySoundEffect(stepSoundGround[1].stepSoundGround[Random.Range(0, stepSoundGround[1].stepSoundGround.Length)]);
    }
}
