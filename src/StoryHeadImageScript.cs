using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 这个是表达头像的地方，头像是可以设置动画的哦
/// </summary>
public class StoryHeadImageScript : MonoBehaviour
{

    /// <summary>
    /// Plain data holder; Start and Update are empty.
    /// </summary>
    public bool isAnimation;

    public Image image;

    public Animator animation;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
