/*
 * Pools strike-effect instances of one prefab on top of Unity's ObjectPool. Items are created
 * lazily as children of this object from whatever prefab is set at that moment. Get stores the
 * animator controller before calling pool.Get, because OnGetPoolItem reads that field to set up
 * the item; release deactivates the item, and any beyond maxSize are destroyed.
 */
using UnityEngine;
using UnityEngine.Pool;
using UnityEngine.Serialization;

public class StrikeFXPoolScript : MonoBehaviour
{
    [SerializeField] private int defaultSize = 10;
    [SerializeField] private int maxSize = 100;
    [SerializeField] protected GameObject prefab;
    public ObjectPool<GameObject> pool;

    private RuntimeAnimatorController _runtimeAnimatorController;

    private void Awake()
    {
        AwakePool();
    }


    protected void AwakePool()
    {
        Initialize();
    }

    void Update()
    {
    }

    protected void Initialize(bool collectionCheck = true)
    {
        // With collectionCheck on, releasing an item that is already in the pool throws;
        // defaultSize is the starting capacity.
        pool = new ObjectPool<GameObject>(OnCreatePoolItem, OnGetPoolItem, OnReleasePoolItem, OnDestroyPoolItem,
            collectionCheck, defaultSize, maxSize);
    }

    protected virtual GameObject OnCreatePoolItem()
    {
        return GameObject.Instantiate(prefab, transform);
    }

    protected virtual void OnGetPoolItem(GameObject obj)
    {
        obj.GetComponent<StrikeFXScript>().SetAnimator(_runtimeAnimatorController, this);
        obj.gameObject.SetActive(true);
    }

    protected virtual void OnReleasePoolItem(GameObject obj)
    {
        obj.gameObject.SetActive(false);
    }

    protected virtual void OnDestroyPoolItem(GameObject obj)
    {
        Destroy(obj.gameObject);
    }

    public GameObject Get(RuntimeAnimatorController runtimeAnimatorController)
    {
        _runtimeAnimatorController = runtimeAnimatorController;
        return pool.Get();
    }

    public void SetPrefab(GameObject prefab)
    {
        this.prefab = prefab;
    }
}
