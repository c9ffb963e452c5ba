/*
 * Stores save-slot records as separate lists: ID, health value, image number, held item ID and map
 * chapter.
 */
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(menuName = "SolratroTools/PlayerData/DataSO")]
public class PlayerDataScriptableObject : ScriptableObject
{
    //存放存档id，而没有像其他SO那样写ID
    public List<int> idNumber;
    //存放玩家生命值
    public List<int> vaule;
    //存放存档对应的图片是第几个。
    public List<int> spriteImage;
    //存放存档持有物品
    public List<string> itemID;
    //存放存档所处的地图章节。
    public List<int> chapterID;
}
