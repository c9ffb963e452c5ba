using UnityEngine;

/// <summary>
/// 这个脚本是一个游戏物体的模组
/// </summary>
public class ElementsSpikes : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
