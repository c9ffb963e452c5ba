/*
 * Looks up the child named TriggerArea at start and activates it 0.75 seconds later through the
 * async wait helper.
 */
using UnityEngine;

public class TriggerBoundariesManager : Singleton<TriggerBoundariesManager>
{
    private GameObject triggerArea;
   
    // Start is called before the first frame update
    void Start()
    {
        triggerArea = transform.Find("TriggerArea").gameObject;
        Singleton<SolratroToolsAsync>.Instance.SolratroWait(0.75f, TriggerBoundariesShow);
    }

    public void TriggerBoundariesShow()
    {
        triggerArea.SetActive(true);
    }
}
