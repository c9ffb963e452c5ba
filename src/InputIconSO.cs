/*
 * Editor-created asset that only holds an array of sprites.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SolratroTools/Icon/Input")]
public class InputIconSO : ScriptableObject
{
    [SerializeField] public Sprite[] sprites;
}
