/*
 * Shared bobbing driver: the singleton tweens its own world Y between 0.25 and -0.25 without end,
 * one second per leg with OutSine easing. Each tween's OnComplete starts the opposite one, and
 * AwakeIconFloat hands out this GameObject so followers can read its Y.
 */
using UnityEngine;
using DG.Tweening;

public class ItemFloatIcon : Singleton<ItemFloatIcon>
{


    // Start is called before the first frame update
    void Start()
    {
        transform.position = new Vector3(0, 0.25f, 0);
        FloatDown();
    }

    public GameObject AwakeIconFloat()
    {
        return gameObject;
    }

    private void FloatDown()
    {
        gameObject.transform.DOMoveY(-0.25f, 1).SetEase(Ease.OutSine).OnComplete(() =>
        {
            FloatUp();
        });
    }
    private void FloatUp()
    {

        gameObject.transform.DOMoveY(0.25f, 1).SetEase(Ease.OutSine).OnComplete(() =>
        {
            FloatDown();
        });
    }
}
