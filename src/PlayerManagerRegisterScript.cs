/*
 * On Start, writes this object into PlayerManager's Player1 or Player2 slot, according to the
 * serialized selection.
 */
using UnityEngine;

public class PlayerManagerRegisterScript : MonoBehaviour
{
    [SerializeField]
    private PlayerSelect playerSelect;
    // Start is called before the first frame update
    void Start()
    {
        PlayerRegister();
    }

    /// <summary>
    /// 玩家注册
    /// </summary>
    private void PlayerRegister()
    {
        // Any other PlayerSelect value registers nothing, and a second object with the same
        // selection overwrites the first.
        switch(playerSelect)
        {
            case PlayerSelect._1P:
                Singleton<PlayerManager>.Instance.Player1 = gameObject;
                break;
            case PlayerSelect._2P:
                Singleton<PlayerManager>.Instance.Player2 = gameObject;
                break;
        }
        
    }
}
