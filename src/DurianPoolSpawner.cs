/*
 * Picks a random pooled durian ammo type and fires it. Awake loads the durian pool asset from
 * Resources into objectPrefabs. Each Spawn overload that takes arguments draws an index with the
 * integer Random.Range, whose upper bound is exclusive, so three prefabs give 0, 1 or 2. It then
 * hands its arguments to that pool's Get, so pools must hold at least as many entries as
 * ammoPrefabs.
 */
using UnityEngine;
using UnityEngine.Pool;

public class DurianPoolSpawner : BasePoolSpawner<DurianPool, BaseAmmo, DurianPoolSpawner>
{
    private void Awake()
    {
        objectPrefabs = Resources.Load("Scriptable/AmmoPool/Durian/DurianPool") as PoolScriptableObject;
    }

    public override void Initialization()
    {
        MonoBehaviour.print("执行了");
    }

    private void Update()
    {
        
    }
    
    public override void Spawn(int dirdection, CharacterItemManager characterItemManager, GameObject createObject)
    {
        var value = UnityEngine.Random.Range(0, ammoPrefabs.Count);
        pools[value].Get(dirdection, characterItemManager, createObject);
    }
    
    public override void Spawn(int dirdection, CharacterItemManager characterItemManager, GameObject createObject, GameObject targetObject)
    {
        var value = UnityEngine.Random.Range(0, ammoPrefabs.Count);
        pools[value].Get(dirdection, characterItemManager, createObject, targetObject);
    }

    public override void Spawn()
    {
    }
}
