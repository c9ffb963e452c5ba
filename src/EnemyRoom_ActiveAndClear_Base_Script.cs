/*
 * Turns a room into a locked fight when the Player-tagged collider enters. It captures the current
 * camera bounds, briefly enables a lock trigger set to _boundariesPosition, raises the air walls
 * and points every listed enemy at the player. Each enemy's defeat event lowers a counter. When
 * the counter reaches zero, a reset trigger holding the captured bounds is briefly enabled and the
 * walls drop. Start subscribes to the defeat events, so defeats before Start are not counted.
 */
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.Events;
using Febucci.UI;

/// <summary>
/// 限制房间基础设置系统
/// </summary>
public class EnemyRoom_ActiveAndClear_Base_Script : MonoBehaviour
{
    [SerializeField] private List<GameObject> _enemys;
    [SerializeField] private ProCamera2DNumericBoundaries _targetProCamera2DNumericBoundaries;
    [SerializeField] private ProCamera2DTriggerBoundaries _targetLockBoundaries;
    [SerializeField] private ProCamera2DTriggerBoundaries _targetResetBoundaries;
    [SerializeField] private Vector4 _boundariesPositionBefore;
    /// <summary>
    /// Room bounds stored as x=top, y=bottom, z=left, w=right, the same layout used for the
    /// captured bounds.
    /// </summary>
    [SerializeField] private Vector4 _boundariesPosition;
    /// <summary>
    /// Starts from its serialized value and gains one for each listed enemy in Start.
    /// </summary>
    [SerializeField] private int _enemyCount;
    [SerializeField] private GameObject[] _airWallGroup;

    // Start is called before the first frame update
    void Start()
    {
        EnemyAddBaseEvent();
        SetTargetBoundaries();
    }

    private void SetTargetBoundaries()
    {
        _targetLockBoundaries.TopBoundary = _boundariesPosition.x;
        _targetLockBoundaries.BottomBoundary = _boundariesPosition.y;
        _targetLockBoundaries.LeftBoundary = _boundariesPosition.z;
        _targetLockBoundaries.RightBoundary = _boundariesPosition.w;

        // Both trigger objects take this object's scale.
        _targetLockBoundaries.transform.localScale = this.transform.localScale;
        _targetResetBoundaries.transform.localScale = this.transform.localScale;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            ChangedBoundaries();
            // Disabling this collider makes the room fire only once.
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            print("玩家闯入，执行事件");
        }
    }

    /// <summary>
    /// 转变镜头，锁定区域
    /// </summary>
    private void ChangedBoundaries()
    {
        // Captured before the lock changes anything, so the reset trigger can later restore the
        // camera to the bounds it had on entry.
        _boundariesPositionBefore = new Vector4(_targetProCamera2DNumericBoundaries.TopBoundary, _targetProCamera2DNumericBoundaries.BottomBoundary,_targetProCamera2DNumericBoundaries.LeftBoundary,_targetProCamera2DNumericBoundaries.RightBoundary);
        // The lock trigger object is enabled inside the first callback and disabled again inside
        // the nested 0.2f one, which also writes the captured bounds into the reset trigger.
        SolratroToolsAwait.Wait(0.1f,()=> {
            _targetLockBoundaries.gameObject.SetActive(true);
            SolratroToolsAwait.Wait(0.2f,()=> {
                _targetLockBoundaries.gameObject.SetActive(false);
                _targetResetBoundaries.TopBoundary = _boundariesPositionBefore.x;
                _targetResetBoundaries.BottomBoundary = _boundariesPositionBefore.y;
                _targetResetBoundaries.LeftBoundary = _boundariesPositionBefore.z;
                _targetResetBoundaries.RightBoundary = _boundariesPositionBefore.w;
            });
        });
        SetAirWallGroup(true);
        EnemyActive();

    }

    /// <summary>
    /// 启动敌人攻击行为
    /// </summary>
    private void EnemyActive()
    {
        for (int i = 0; i < _enemys.Count; i++)
        {
            if (_enemys[i].GetComponent<BaseEnemyCharacterAI>().ForeverAlert)
            {
                _enemys[i].GetComponent<BaseEnemyCharacterAI>().Alert = true;
            }
            // Every listed enemy is read through BaseEnemyCharacterAI and IFindTarget components.
            // Enemies marked ForeverAlert are also forced into Alert.
            _enemys[i].GetComponent<IFindTarget>().GetTarget(Singleton<UIBasicScript>.Instance.character.gameObject);
        }
    }

    private void EnemyAddBaseEvent()
    {
        for (int i = 0; i < _enemys.Count; i++)
        {
            _enemys[i].GetComponent<SolratroAdventure.Character>().eventDefeat += BaseCreateEnemyEvent;
            _enemyCount++;
        }
    }
    private void BaseCreateEnemyEvent()
    {
        _enemyCount--;
        // Example: three enemies give a count of 3, and the third defeat brings it to 0 and
        // finishes the room.
        if (_enemyCount <= 0)
        {
            EventFinish();
        }
    }
    private void EventFinish()
    {
        SolratroToolsAwait.Wait(0.1f,()=> {
            _targetResetBoundaries.gameObject.SetActive(true);
            SolratroToolsAwait.Wait(0.2f,()=> {
                _targetResetBoundaries.gameObject.SetActive(false);
            });
        });
        SetAirWallGroup(false);
        print("房间内已经没有剩余敌人");
    }

    private void SetAirWallGroup(bool active)
    {
        for (int i = 0; i < _airWallGroup.Length; i++)
        {
            _airWallGroup[i].SetActive(active);
        }
    }

}
