using UnityEngine;

/// <summary>
/// A pooled effect; the pool hands in its release callback through SetDeactivateAction.
/// </summary>
public class BaseFXEffect : MonoBehaviour
{



    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    System.Action<BaseFXEffect> deactivateAction;
    public virtual void SetDeactivateAction(System.Action<BaseFXEffect> deactivateAction)
    {
        this.deactivateAction = deactivateAction;
    }

    /// <summary>
    /// SetDeactivateAction must be called first, or the callback is null.
    /// </summary>
    public void ReleaseObj()
    {
        deactivateAction(this);
    }




}
