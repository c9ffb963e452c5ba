/*
 * Asset holding an array of sprites, created from the editor's asset menu.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "SolratroScript/CreateKeyCodeTipsScriptable")]
public class KeyCodeTipsScriptable : ScriptableObject
{
    public Sprite[] sprites;
}
