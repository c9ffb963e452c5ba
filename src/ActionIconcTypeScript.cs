/*
 * Drives an icon Animator from an IconcType value: each listed type plays the Animator state with
 * the same name, and Null leaves the Animator disabled.
 */
using UnityEngine;

/// <summary>
/// 动作型图标，需要搭配ActionIconcController使用
/// </summary>
public class ActionIconcTypeScript : MonoBehaviour
{
    [SerializeField] private Animator _iconAnimator;

    [SerializeField] private IconcType _iconcType;

    /// <summary>
    /// This setter is write-only. Assigning a new type replays nothing, so call SwitchIcon
    /// afterwards.
    /// </summary>
    public IconcType IconType
    {
        set => _iconcType = value;
    }

    // Start is called before the first frame update
    void Start()
    {
        // A Null icon disables the Animator here, before SwitchIcon runs, and SwitchIcon never
        // turns it back on.
        if (_iconcType == IconcType.Null)
        {
            _iconAnimator.enabled = false;
        }
        SwitchIcon();
    }
    public void SwitchIcon()
    {
        if (_iconAnimator != null)
        {
            // Null and any unlisted value fall through with no Play call, so the current state
            // keeps running.
            switch (_iconcType)
            {
                case IconcType.GetItem:
                    _iconAnimator.Play("GetItem");
                    break;
                case IconcType.Save:
                    _iconAnimator.Play("Save");
                    break;
                case IconcType.Talk:
                    _iconAnimator.Play("Talk");
                    break;
                case IconcType.Enter:
                    _iconAnimator.Play("Enter");
                    break;
                case IconcType.Buy:
                    _iconAnimator.Play("Buy");
                    break;
                case IconcType.On:
                    _iconAnimator.Play("On");
                    break;
                case IconcType.Off:
                    _iconAnimator.Play("Off");
                    break;
            }
        }
    }

}
