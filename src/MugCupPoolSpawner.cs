/*
 * Picks a random pooled cup ammo type and fires it, in the same way as the durian spawner. Awake
 * loads the cup pool asset from Resources into objectPrefabs. Both Spawn overloads that take
 * arguments pick an index in [0, ammoPrefabs.Count) and pass the direction, item manager, creator
 * and optional target to that pool's Get.
 */
using System.Security.Cryptography;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Pool;

public class MugCupPoolSpawner : BasePoolSpawner<MugCupPool, BaseAmmo, MugCupPoolSpawner>
{
    private void Awake()
    {
        objectPrefabs = Resources.Load("Scriptable/AmmoPool/Cup/CupPool") as PoolScriptableObject;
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
