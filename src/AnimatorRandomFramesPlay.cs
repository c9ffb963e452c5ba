using UnityEngine;


/// <summary>
/// 更改每个动画随机帧播放的节点
/// </summary>
public class AnimatorRandomFramesPlay : MonoBehaviour
{
    [SerializeField]
    private bool RandomMode = true;
    Animator animator
    {
        get { return GetComponent<Animator>(); }
    }

    private void OnEnable()
    {
        if (RandomMode)
        {
            // The time argument of Play is normalized (0 to 1), so a random point of the clip is a
            // value in that range. Needs a clip playing on layer 0.
            animator.Play(animator.GetCurrentAnimatorClipInfo(0)[0].clip.name, 0, Random.Range(0f, 1f));
        }
            
    }
}
