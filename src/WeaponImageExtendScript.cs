/*
 * Shows a weapon's first sprite and name on the weapon UI. In Awake it finds the
 * SolratroBaseWeaponScript on the same object and subscribes SetImage to its SetImageAction. When
 * that action fires, SetImage activates the main or sub UI object if needed and writes sprite 0
 * and name 0 to that slot. Subclasses can override CreateFun and the two slot writers.
 */
using UnityEngine;

public class WeaponImageExtendScript : MonoBehaviour
{
    [SerializeField]
    protected Sprite[] _imageSprite;
    [SerializeField]
    protected string[] _name;

    protected SolratroBaseWeaponScript _baseWeaponScript;

    protected void Awake()
    {
        CreateFun();
    }

    /// <summary>
    /// Requires a SolratroBaseWeaponScript on the same object.
    /// </summary>
    protected virtual void CreateFun()
    {
        _baseWeaponScript = GetComponent<SolratroBaseWeaponScript>();
        _baseWeaponScript.SetImageAction += SetImage;
    }

    protected void SetImage()
    {
        // With no sprites nothing changes, not even the slot object's activation; a weapon that is
        // neither Main nor Sub also leaves the UI alone.
        if (_imageSprite.Length == 0) return;

        if (_baseWeaponScript.GetWeaponMainAndSub == WeaponMainAndSub.Main)
        {
            if (!Singleton<UI_WeaponGroupScript>.Instance.mainWeaponObject.active)
            {
                Singleton<UI_WeaponGroupScript>.Instance.mainWeaponObject.SetActive(true);
            }
            SetMainWeaponImage();
        }
        else if (_baseWeaponScript.GetWeaponMainAndSub == WeaponMainAndSub.Sub)
        {
            if (!Singleton<UI_WeaponGroupScript>.Instance.subWeaponObject.active)
            {
                Singleton<UI_WeaponGroupScript>.Instance.subWeaponObject.SetActive(true);
            }
            SetSubWeaponImage();
        }
            
    }

    protected virtual void SetMainWeaponImage()
    {
        if (_imageSprite.Length != 0)
        {
            Singleton<UI_WeaponGroupScript>.Instance.mainWeaponImage.sprite = _imageSprite[0];
            // _name needs an entry wherever _imageSprite has one, since index 0 of both is read.
            Singleton<UI_WeaponGroupScript>.Instance.mainWeaponName = _name[0];

        }


    }

    protected virtual void SetSubWeaponImage()
    {
        if (_imageSprite.Length != 0)
        {
            Singleton<UI_WeaponGroupScript>.Instance.subWeaponImage.sprite = _imageSprite[0];
            Singleton<UI_WeaponGroupScript>.Instance.subWeaponName = _name[0];
        }


    }

    private void Update()
    {
        
    }
}
