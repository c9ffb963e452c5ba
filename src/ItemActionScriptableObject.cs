/*
 * Holds item data as separate arrays, read by index; the sprite lookup reads item_Type this way.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SolratroTools/Item/ItemList")]
public class ItemActionScriptableObject : ScriptableObject
{
    public string[] item_ID;
    public string[] item_Name;
    public int[] item_Vaule;
    public ItemActionSOType[] item_Type;
    public bool[] _isShowItem;
    public bool[] _isCollection;
}
