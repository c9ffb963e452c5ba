using UnityEngine;

/// <summary>
/// Follows selfPosition with a vertical bob driven by the shared ItemFloatIcon.
/// </summary>
public class IconFloatScript : MonoBehaviour
{
    [SerializeField] private float speed = 2;
    private GameObject targetObj;
    [SerializeField] private float offsetY = 2;
    [SerializeField] private Transform selfPosition;
    // Start is called before the first frame update
    void Start()
    {
        targetObj = Singleton<ItemFloatIcon>.Instance.AwakeIconFloat();
    }

    // Update is called once per frame
    void Update()
    {
        // Offset = offsetY + bobber y × speed. Example: bobber at 0.25 with speed 2 gives offsetY
        // + 0.5.
        transform.position = new Vector3(selfPosition.position.x, selfPosition.position.y + offsetY + targetObj.transform.position.y * speed, selfPosition.position.z);
    }
}
