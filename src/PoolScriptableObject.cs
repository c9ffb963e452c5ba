/*
 * Lists the prefabs for object pools, set in the Inspector.
 */
using UnityEngine;

[CreateAssetMenu(menuName ="Pools/New Pools")]
public class PoolScriptableObject : ScriptableObject
{
    [SerializeField] public GameObject[] poolObjectPrefabs;
}
