/*
 * Creates one strike-effect pool per prefab and spawns effects at a hit. Awake loads three prefabs
 * from Resources, and Start builds a child GameObject per prefab holding a StrikeFXPoolScript. The
 * detailed Spawn takes an effect and copies light settings onto its child Light2D. It then places
 * the effect either at the hurt object or at a clamped point between weapon and target, and can
 * rotate it in quarter turns.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.Serialization;

public class StrikeFXPoolSpawner : Singleton<StrikeFXPoolSpawner>
{
    [SerializeField] protected List<StrikeFXPoolScript> pools = new List<StrikeFXPoolScript>();
    [SerializeField] protected List<GameObject> prefabs = new List<GameObject>();

    private void Awake()
    {
        prefabs.Add(Resources.Load("StrikeFX/StrikeFX") as GameObject);
        prefabs.Add(Resources.Load("StrikeFX/StrikeFX1") as GameObject);
        prefabs.Add(Resources.Load("StrikeFX/BucketStrikeFX1") as GameObject);
    }

    private void Start()
    {
        foreach (var prefab in prefabs)
        {
            // The nested initializer sets parent and position on the new object's existing
            // transform.
            GameObject poolObject = new GameObject("Pool: " + prefab.name)
                { transform = { parent = transform, position = transform.position } };
            // Kept inactive while the component is added, so its Awake, which builds the pool,
            // waits until SetActive(true), after SetPrefab has run.
            poolObject.SetActive(false);

            StrikeFXPoolScript pool = poolObject.AddComponent<StrikeFXPoolScript>();
            pool.SetPrefab(prefab);
            poolObject.SetActive(true);
            pools.Add(pool);
        }
    }

    public void Spawn(RuntimeAnimatorController runtimeAnimatorController)
    {
        // Both overloads use only pools[0], the pool for the first prefab loaded in Awake.
        pools[0].Get(runtimeAnimatorController);
    }

    public void Spawn(RuntimeAnimatorController runtimeAnimatorController, GameObject weaponObject,
        GameObject hurtObject, HitScriptOption setHitScriptOption, Light2D light2D)
    {
        var effectObject = pools[0].Get(runtimeAnimatorController);
        // Requires the effect prefab to have a child named Light that carries a Light2D.
        var light2DObject = effectObject.transform.Find("Light").GetComponent<Light2D>();


        SetLight2D(light2DObject, light2D);

        if (!setHitScriptOption.hitEffectPositionCenter)
        {
            effectObject.transform.position =
                SetPosition(weaponObject, hurtObject, setHitScriptOption.hitOffset);
        }
        else
        {
            effectObject.transform.position =
                hurtObject.transform.position;
        }

        if (setHitScriptOption.hitRotation)
        {
            // The integer Range excludes 4, so the angle is 0, 90, 180 or 270 degrees.
            effectObject.transform.localEulerAngles = new Vector3(0, 0, Random.Range(0, 4) * 90);
        }
    }

    private void SetLight2D(Light2D light2D, Light2D tarLight2D)
    {
        light2D.lightType = tarLight2D.lightType;
        light2D.color = tarLight2D.color;
        light2D.intensity = tarLight2D.intensity;
        light2D.blendStyleIndex = tarLight2D.blendStyleIndex;
        light2D.lightOrder = tarLight2D.lightOrder;
        light2D.overlapOperation = tarLight2D.overlapOperation;
        light2D.shadowIntensity = tarLight2D.shadowIntensity;
        light2D.intensity = tarLight2D.intensity;
    }

    /// <summary>
    /// Starts from the midpoint of the two objects, where the Vector2 cast drops z, and adds up to
    /// ±0.5 jitter per axis when asked. It then clamps each axis to the hurt object's BoxCollider2D
    /// rectangle, position plus offset ± half the size, with no scale applied. Example: weapon at
    /// (0,0), target at (4,0), offset 0 and size (2,2) give midpoint (2,0); the left edge is 3, so
    /// the result is (3,0).
    /// </summary>
    private Vector2 SetPosition(GameObject weaponObject, GameObject hurtObject, bool isOffset)
    {
        var hurtObjectCollider = hurtObject.GetComponent<BoxCollider2D>();
        var setPos = (Vector2)((weaponObject.transform.position + hurtObject.transform.position) / 2f);

        if (isOffset)
        {
            setPos = new Vector2(
                setPos.x + Random.Range(-0.5f, 0.5f),
                setPos.y + Random.Range(-0.5f, 0.5f));
        }

        if (setPos.x <
            hurtObject.transform.position.x +
            hurtObjectCollider.offset.x - hurtObjectCollider.size.x / 2f)
        {
            setPos.x = hurtObject.transform.position.x +
                       hurtObjectCollider.offset.x - hurtObjectCollider.size.x / 2f;
        }
        else if (setPos.x >
                 hurtObject.transform.position.x +
                 hurtObjectCollider.offset.x + hurtObjectCollider.size.x / 2f)
        {
            setPos.x = hurtObject.transform.position.x +
                       hurtObjectCollider.offset.x + hurtObjectCollider.size.x / 2f;
        }

        if (setPos.y <
            hurtObject.transform.position.y +
            hurtObjectCollider.offset.y - hurtObjectCollider.size.y / 2f)
        {
            setPos.y = hurtObject.transform.position.y +
                       hurtObjectCollider.offset.y - hurtObjectCollider.size.y / 2f;
        }
        else if (setPos.y >
                 hurtObject.transform.position.y +
                 hurtObjectCollider.offset.y + hurtObjectCollider.size.y / 2f)
        {
            setPos.y = hurtObject.transform.position.y +
                       hurtObjectCollider.offset.y + hurtObjectCollider.size.y / 2f;
        }

        return setPos;
    }

    public void Initialization()
    {
    }
}
