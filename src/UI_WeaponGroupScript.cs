/*
 * Shows main and sub weapon durability on a singleton HUD. Each Changed method turns value over
 * max into a bar fill and a whole percent. It then draws that percent as digit sprites from one of
 * two number sets, chosen by whether the percent is above 30. PositiveInfinityMode swaps the main
 * weapon's digits for an infinity image. Any exception in the Changed methods is caught and logged
 * with a fixed index-out-of-range message.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

//武器栏UI脚本
public class UI_WeaponGroupScript : Singleton<UI_WeaponGroupScript>
{

    [SerializeField] public GameObject mainWeaponObject;
    [SerializeField] public GameObject subWeaponObject;

    [SerializeField] public string mainWeaponName;
    [SerializeField] public string subWeaponName;
    
    [SerializeField] public Image mainWeaponImage;
    [SerializeField] public Image subWeaponImage;
    [SerializeField] public Image _mainWeaponBar;
    [SerializeField] public Image _subWeaponBar;
    [SerializeField] public Image[] _mainWeaponNumber;
    [SerializeField] public Image[] _subWeaponNumber;
    [SerializeField] private Image _positiveInfinity;
    [SerializeField] private UI_WeaponNumberScriptableObject[] NumberScriptableObject;

    [SerializeField] public int defaultWeaponId;
    private void Start()
    {
    }

    private void Update()
    {
        
    }

    
    public void MainWeaponDurabilityChanged(int _value,int _maxValue)
    {
        try
        {
            // Float division, so a max of 0 does not throw an integer divide error.
            _mainWeaponBar.fillAmount = _value * 1f / (_maxValue * 1f);
            if (_mainWeaponBar.fillAmount >= 0)
            {
                //这里把value转换成_mainWeaponNumber对应的数字
                int _tempValue = (int)((_value * 1f) / (_maxValue * 1f) * 100 );

                // 45 of 60 gives 75: hundreds 0, tens 7, ones 5, from the first set because 75 is
                // above 30. Full durability gives 1, 0, 0. Each set needs at least 11 sprites,
                // since index 10 is read.
                _mainWeaponNumber[0].sprite = GetNumber_SO_Group(_tempValue).numberImage[_tempValue/100];
                _mainWeaponNumber[1].sprite = GetNumber_SO_Group(_tempValue).numberImage[_tempValue/10 % 10];
                _mainWeaponNumber[2].sprite = GetNumber_SO_Group(_tempValue).numberImage[_tempValue % 100 % 10];
                _mainWeaponNumber[3].sprite = GetNumber_SO_Group(_tempValue).numberImage[10];//第四个数是%含义
            }
        }
        catch (Exception)
        {
            Debug.LogError("IndexOutOfRangeException: Index was outside the bounds of the array. UI_WeaponGroupScript:MainWeaponDurabilityChanged() ");
        }
    }

    /// <summary>
    /// Only slot 0, the main weapon, is handled; other values do nothing. True hides all four main
    /// digits and shows the infinity image; false reverses both.
    /// </summary>
    public void PositiveInfinityMode(int _value, bool _active)
    {
        if (_value == 0)
        {
            _mainWeaponNumber[0].enabled = !_active;
            _mainWeaponNumber[1].enabled = !_active;
            _mainWeaponNumber[2].enabled = !_active;
            _mainWeaponNumber[3].enabled = !_active;
            _positiveInfinity.enabled = _active;
        }
    }

    /// <summary>
    /// Re-enables only the first three digits of slot 0 (main) or slot 1 (sub) when they are
    /// hidden. The fourth main digit is left unchanged.
    /// </summary>
    private void NumberShowCheck(int value)
    {
        if (value == 0)
        {
            if (!_mainWeaponNumber[0].enabled)
            {
                _mainWeaponNumber[0].enabled = true;
                _mainWeaponNumber[1].enabled = true;
                _mainWeaponNumber[2].enabled = true;
            }
        }
        else if(value == 1)
        {
            if (!_subWeaponNumber[0].enabled)
            {
                _subWeaponNumber[0].enabled = true;
                _subWeaponNumber[1].enabled = true;
                _subWeaponNumber[2].enabled = true;
            }
        }
    }

    /// <summary>
    /// A percent of 31 returns set 0; 30 or below, including negatives, returns set 1.
    /// </summary>
    UI_WeaponNumberScriptableObject GetNumber_SO_Group(int _durabilityValue)
    {
        if (_durabilityValue > 30)
        {
            return NumberScriptableObject[0];
        }
        else
        {
            return NumberScriptableObject[1];
        }
    }

    public void SubWeaponDurabilityChanged(int _value, int _maxValue)
    {
        print("副武器耐久：" + _value.ToString());
        try
        {
            // The sub path checks the current fill before writing the new one.
            if (_subWeaponBar.fillAmount >= 0)
            {
                _subWeaponBar.fillAmount = _value * 1f / (_maxValue * 1f);
                //这里把value转换成_subWeaponNumber对应的数字
                int _tempValue = (int)((_value * 1f) / (_maxValue * 1f) * 100 );
                // Uses the same three-digit split as the main weapon. The sub weapon has no
                // percent-sign digit, so only three sprites are set.
                _subWeaponNumber[0].sprite =
                    GetNumber_SO_Group(_tempValue).numberImage[_tempValue/100];
                _subWeaponNumber[1].sprite = GetNumber_SO_Group(_tempValue).numberImage[_tempValue/10 % 10];
                _subWeaponNumber[2].sprite = GetNumber_SO_Group(_tempValue).numberImage[_tempValue % 100 % 10];
            }
        }
        catch (Exception)
        {
            Debug.LogError("IndexOutOfRangeException: Index was outside the bounds of the array. UI_WeaponGroupScript:SubWeaponDurabilityChanged() ");
        }

    }
}
