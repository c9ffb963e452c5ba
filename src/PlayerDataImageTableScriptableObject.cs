/*
 * Holds the list of sprites used as save-slot images.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "SolratroTools/PlayerData/DataImageSO")]
public class PlayerDataImageTableScriptableObject : ScriptableObject
{
    //存放存档图片。
    public List<Sprite> imageSprite;
}
