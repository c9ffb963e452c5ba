/*
 * Each frame, copies only the sign of the target's x scale onto this object's x scale, keeping its
 * size; a target x scale of 0 counts as negative.
 */
using UnityEngine;

public class KeepSameScaleScript : MonoBehaviour
{
    [SerializeField] GameObject targetObject;
    void Update()
    {
        if (targetObject.transform.localScale.x > 0)
        {
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        }
        else
        {
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        }
    }
}
