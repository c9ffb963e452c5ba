using UnityEngine;

/// <summary>
/// Activates the target once, delayTime seconds after Start; a later change to delayTime has no
/// effect.
/// </summary>
public class DelayActiveObject : MonoBehaviour
{
    public GameObject targetGameObject;
    public float delayTime;


    // Start is called before the first frame update
    void Start()
    {
        Invoke("DelayActive", delayTime);
    }
    void DelayActive()
    {
        targetGameObject.SetActive(true);
    }
}
