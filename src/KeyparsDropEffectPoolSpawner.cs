/*
 * Loads the pool definitions from Resources in Awake. Every Spawn is forwarded, with its type and
 * source object, to the first pool only.
 */
using UnityEngine;

public class KeyparsDropEffectPoolSpawner : BasePoolSpawner<KeyparsDropEffectPool, BaseEffectScript, KeyparsDropEffectPoolSpawner>
{
    private void Awake()
    {
        objectPrefabs = Resources.Load("Scriptable/Effects/KeyparsDrop/KeyparsDropPool") as PoolScriptableObject;
    }

    public override void Spawn(int type, GameObject createObject)
    {
        pools[0].Get(type, createObject);
    }
}
