/*
 * Forwards ReleaseObj to the linked BaseFXEffect, which hands itself to its stored deactivate
 * callback.
 */
using UnityEngine;

public class BaseFXEffectReleaseScript : MonoBehaviour
{
    [SerializeField] private BaseFXEffect _baseFXEffect;

    public void ReleaseObj()
    {
        _baseFXEffect.ReleaseObj();
    }
}
