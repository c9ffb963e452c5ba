/*
 * Base for a per-type singleton spawner. On Start it builds one BasePool child object for each
 * prefab in a PoolScriptableObject that carries a K component. Subclasses set objectPrefabs in
 * Awake, which runs before Start reads it, and override Spawn to pick a pool from pools and call
 * its Get.
 */
using System.Collections.Generic;
using UnityEngine;

public class BasePoolSpawner<T, K, E> : MonoBehaviour where T : BasePool<K> where K : Component where E : Component {
    private static E _instance;
    public static E Instance {
        get {
            // Cached in the static field after the first lookup; a new GameObject named after the
            // type is made only when no E is found in the scene.
            if (_instance == null) {
                _instance = FindObjectOfType(typeof(E)) as E;
                if (_instance == null) {
                    _instance = new GameObject(typeof(E).ToString()).AddComponent<E>();
                }
            }

            return _instance;
        }
    }

    [SerializeField]
    protected PoolScriptableObject objectPrefabs;

    [SerializeField]
    protected List<K> ammoPrefabs = new();
    [SerializeField]
    protected List<T> pools = new();


    public BasePoolSpawner() {
        // Runs in the constructor, ahead of Awake and Start, so overrides run before objectPrefabs
        // has been loaded.
        Initialization();
    }

    public virtual void Initialization() {
        
    }

    public virtual void Spawn() {
        
    }

    public virtual void Spawn(int dirdection, CharacterItemManager characterItemManager, GameObject createObject) {
        
    }

    public virtual void Spawn(int dirdection, CharacterItemManager characterItemManager, GameObject createObject, GameObject targetObject) {
        
    }

    public virtual void Spawn(int type, GameObject createObject) {
        
    }

    private void Start() {
        print(objectPrefabs.poolObjectPrefabs.Length);
        for (int i = 0; i < objectPrefabs.poolObjectPrefabs.Length; i++) {
            // Prefabs without a K component are skipped, so every entry gets a pool.
            K pooled = objectPrefabs.poolObjectPrefabs[i].GetComponent<K>();
            if (pooled != null) {
                ammoPrefabs.Add(pooled);
            }
        }

        foreach (K prefab in ammoPrefabs) {
            GameObject poolGameobject = new GameObject($"Pool: {prefab.name}");
            poolGameobject.transform.parent = transform;
            poolGameobject.transform.position = transform.position;
            // The object is created inactive so the pool's Awake, and with it AwakePool, waits
            // until SetPrefab has given it the prefab; turning it back on runs Awake.
            poolGameobject.SetActive(false);
            T ammoPool = poolGameobject.AddComponent<T>();
            ammoPool.SetPrefab(prefab);
            poolGameobject.SetActive(true);
            // Pools are appended in the same order as ammoPrefabs, so when both lists start empty
            // an index picks the pool for that prefab.
            pools.Add(ammoPool);
        }
    }
}
