/*
 * Links a weapon's durability to the weapon UI. On Start it tells the UI slot (0 for main, 1 for
 * sub, main for any other value) whether the weapon is infinite. It then subscribes durability
 * loss to the weapon's hit and/or wave actions when those modes are on, and pushes the current
 * durability. Each hit or wave subtracts its set amount and sends current and max durability to
 * the matching slot. An infinite weapon subscribes to neither action, so its durability never
 * drops through this script.
 */
using UnityEngine;

public class WeaponDurabilityExtendScript : MonoBehaviour
{
    /// <summary>
    /// Amounts subtracted per hit and per wave.
    /// </summary>
    [SerializeField]
    private int _hitDurability = 1;
    [SerializeField]
    private int _waveDurability = 1;
    [SerializeField]
    private bool _isPositiveInfinityMode;
    //使用击打方法掉落耐久
    [SerializeField]
    private bool isUseHitMode;
    //使用刷新方法掉落耐久
    [SerializeField]
    private bool isUseWaveMode;
    //是主要武器还是次要武器类型
    [SerializeField]
    private WeaponMainAndSub _weaponMainAndSub;

    private BaseWeaponScript _baseWeaponScript;

    private void Start()
    {
        _baseWeaponScript = GetComponent<BaseWeaponScript>();
        AddWeaponDurabilityMode();
        // Sends the starting value even for an infinite weapon, since this runs after
        // AddWeaponDurabilityMode's early return.
        WeaponDurabilityChanged();
    }

    private void Update()
    {
        
    }
    /// <summary>
    /// 添加装备耐久模式和模式方法
    /// </summary>
    private void AddWeaponDurabilityMode()
    {
        // An infinite weapon sets its own slot (1 for a sub weapon, else 0) and never subscribes
        // to durability loss.
        if (_isPositiveInfinityMode)
        {
            Singleton<UI_WeaponGroupScript>.Instance.PositiveInfinityMode(_weaponMainAndSub == WeaponMainAndSub.Sub ? 1 : 0, true);
            return;
        }

        // Values other than Main and Sub fall back to slot 0, matching WeaponDurabilityChanged.
        switch(_weaponMainAndSub)
        {
            case WeaponMainAndSub.Main:
                Singleton<UI_WeaponGroupScript>.Instance.PositiveInfinityMode(0, false);
                break;
            case WeaponMainAndSub.Sub:
                Singleton<UI_WeaponGroupScript>.Instance.PositiveInfinityMode(1, false);
                break;
            default:
                Singleton<UI_WeaponGroupScript>.Instance.PositiveInfinityMode(0, false);
                break;
        }


        // Both modes can be on together, so a weapon may lose durability on hits and on waves.
        if(isUseHitMode)
            _baseWeaponScript.AddHitAction += HitDurability;
        if (isUseWaveMode)
            _baseWeaponScript.AddWaveAction += WaveDurability;
    }

    /// <summary>
    /// 添加击打耐久判定方法
    /// </summary>
    private void HitDurability()
    {
        print("掉耐久");
        // Durability 10 with _hitDurability 1 becomes 9, and the UI then receives 9 and
        // MaxDurability.
        _baseWeaponScript.Durability -= _hitDurability;
        WeaponDurabilityChanged();
    }

    /// <summary>
    /// 添加攻击方法掉耐久的判定方法
    /// </summary>
    private void WaveDurability()
    {
        print("掉耐久2");
        _baseWeaponScript.Durability -= _waveDurability;
        WeaponDurabilityChanged();
    }

    /// <summary>
    /// 武器耐久发生改变时候
    /// </summary>
    private void WeaponDurabilityChanged()
    {
        switch(_weaponMainAndSub)
        {
            case WeaponMainAndSub.Main:
                MainWeaponDurabilityChanged();
                break;
            case WeaponMainAndSub.Sub:
                SubWeaponDurabilityChanged();
                break;
            default:
                MainWeaponDurabilityChanged();
                break;
        }
        
    }

    private void MainWeaponDurabilityChanged()
    {
        Singleton<UI_WeaponGroupScript>.Instance.MainWeaponDurabilityChanged(_baseWeaponScript.Durability, _baseWeaponScript.MaxDurability);
    }

    private void SubWeaponDurabilityChanged()
    {
        Singleton<UI_WeaponGroupScript>.Instance.SubWeaponDurabilityChanged(_baseWeaponScript.Durability, _baseWeaponScript.MaxDurability);
    }
}
