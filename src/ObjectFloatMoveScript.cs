/*
 * Makes an object bob forever with a DOTween sequence that moves it down by distance and back,
 * each leg taking time seconds, optionally starting after a random delay between vector2Time.x and
 * vector2Time.y. In item mode the tween moves targetFloatObject locally instead, and Update places
 * this object each frame from the parent's height and the target's offset.
 */
using UnityEngine;
using DG.Tweening;
public class ObjectFloatMoveScript : MonoBehaviour
{
    [SerializeField]
    private Ease ease;
    [SerializeField]
    private float stopTime;
    [SerializeField]
    private float distance = 0.25f;
    [SerializeField]
    private float time = 0.5f;
    [SerializeField]
    private bool isLateMove;
    [SerializeField]
    private Vector2 vector2Time;
    [SerializeField]
    private bool isItem;
    [SerializeField]
    private GameObject referenceObject;
    [SerializeField]
    private float positionY;
    [SerializeField]
    private GameObject targetFloatObject;
    /// <summary>
    /// Starting local height of this object, captured in Start only in item mode.
    /// </summary>
    float oPosition;
    void Start()
    {
        if (isItem)
        {
            referenceObject = this.transform.parent.gameObject;
            positionY = referenceObject.transform.position.y;
            oPosition = this.transform.localPosition.y;
        }
        if (isLateMove)
        {
            Invoke("FloatMove", Random.Range(vector2Time.x, vector2Time.y));
        }
        else
        {
            FloatMove();
        }
    }

    void Update()
    {
        if (isItem)
        {
            // Subtracting the target's local Y moves this object opposite to the target's bob,
            // e.g. a target at -0.25 puts it 0.25 above parent height plus oPosition.
            this.transform.position = new Vector3(this.transform.position.x, referenceObject.transform.position.y - targetFloatObject.transform.localPosition.y
                + oPosition, this.transform.position.z);
        }
    }
    void FloatMove()
    {
        float origin, destination;
        if (isItem != true)
        {
            origin = this.transform.position.y;
            destination = this.transform.position.y - distance;
        }
        else
        {
            origin = targetFloatObject.transform.localPosition.y;
            destination = targetFloatObject.transform.localPosition.y - distance;
        }
        Sequence sequence = DOTween.Sequence();
        // Only the non-item legs wait stopTime before moving.
        if (isItem != true)
            sequence.Append(gameObject.transform.DOMoveY(destination, time)
                .SetEase(ease).SetDelay(stopTime))
                .Append(gameObject.transform.DOMoveY(origin, time)
                .SetEase(ease).SetDelay(stopTime));
        else
        {
            sequence.Append(targetFloatObject.transform.DOLocalMoveY(destination, time)
                .SetEase(ease));
            sequence.Append(targetFloatObject.transform.DOLocalMoveY(origin, time)
                .SetEase(ease));               
        }
        // -1 repeats the down-and-back sequence without end.
        sequence.SetLoops(-1);
    }
}
