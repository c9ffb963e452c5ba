/*
 * item_Sprite[i] is read as the sprite for item_ID[i].
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "SolratroTools/Item/SpriteSO")]

public class ItemSpriteScriptableObject : ScriptableObject
{
    public List<string> item_ID;
    public List<Sprite> item_Sprite;

}
