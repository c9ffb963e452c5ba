/*
 * Hides the object this component is on by deactivating it, not destroying it.
 */
using UnityEngine;

public class MopWetEffectDestoryScript : MonoBehaviour
{
    /// <summary>
    /// 隐藏潮湿效果
    /// </summary>
    void HideEffect()
    {
        // A deactivated object stays in the scene and can be re-enabled later.
        gameObject.SetActive(false);
    }
}
