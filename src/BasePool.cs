/*
 * Keeps a Unity ObjectPool of copies of one prefab component, created as children of this object,
 * made active on get and inactive on release. Subclasses build the pool by calling Initialize from
 * AwakePool, which runs in Awake, and get their prefab through SetPrefab. A spawner calls a Get
 * overload, which stores its arguments in the protected fields below, and OnGetPoolItem then reads
 * those fields to place and set up the item.
 */
using UnityEngine;
using UnityEngine.Pool;

public class BasePool<T> : MonoBehaviour where T : Component {
    [SerializeField] private int defaultSize = 10;
    [SerializeField] private int maxSize = 100;
    [SerializeField] protected T prefab;
    protected ObjectPool<T> pool;
    /// <summary>
    /// A Get overload sets these just before pool.Get, which calls OnGetPoolItem at once; they keep
    /// their last values between calls.
    /// </summary>
    protected int dirdection;
    protected CharacterItemManager characterItemManager;
    protected GameObject createObject;
    protected GameObject targetObject;
    protected int type;
    protected void Initialize(bool collectionCheck = true) {
        // With collectionCheck true, releasing an item already in the pool throws. defaultSize
        // only sizes the pool's storage, and released items beyond maxSize are destroyed through
        // OnDestroyPoolItem.
        pool = new ObjectPool<T>(OnCreatePoolItem,
            OnGetPoolItem,
            OnReleasePoolItem,
            OnDestroyPoolItem,
            collectionCheck,
            defaultSize,
            maxSize);
    }

    protected virtual T OnCreatePoolItem() {
        T obj = Instantiate(prefab, transform);
        
        return obj;
    }

    protected virtual void OnGetPoolItem(T obj) {
        obj.gameObject.SetActive(true);
    }

    protected virtual void OnReleasePoolItem(T obj) {
        obj.gameObject.SetActive(false);
    }

    protected virtual void OnDestroyPoolItem(T obj) {
        Destroy(obj.gameObject);
    }

    public virtual T Get() {
        return pool.Get();
    }
    /// <summary>
    /// 调用武器池的方法
    /// </summary>
    /// <param name="dirdection">面朝方向</param>
    /// <param name="characterItemManager">物品管理器</param>
    /// <param name="createObject">生成点</param>
    public virtual void Get(int dirdection,CharacterItemManager characterItemManager, GameObject createObject) {
        pool.Get();
    }

    public virtual void Get(int dirdection, CharacterItemManager characterItemManager, GameObject createObject, GameObject targetObject) {
        // Forwards to the three-argument overload, so a subclass that overrides only that one also
        // serves this call; targetObject is not passed on.
        Get(dirdection, characterItemManager, createObject);
    }

    public virtual void Get(int type, GameObject createObject) {
        pool.Get();
    }

    public void Release(T obj) {
        pool.Release(obj);
    }

    public void Clear() {
        pool.Clear();
    }

    void Awake() {
        AwakePool();
    }

    /// <summary>
    /// pool stays null until an override calls Initialize here.
    /// </summary>
    protected virtual void AwakePool() {

    }

    public virtual void SetPrefab(T prefab) {
        
    }
}
