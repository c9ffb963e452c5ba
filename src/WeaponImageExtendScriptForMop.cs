/// <summary>
/// Shows the mop's current state in the weapon UI. CreateFun fetches the MopWeaponScript on the
/// same object, and SetMainWeaponImage sets the main weapon image and name from entry 0 for Normal
/// or entry 1 for Wet. Any other state leaves the UI unchanged.
/// </summary>
public class WeaponImageExtendScriptForMop : WeaponImageExtendScript
{
    private MopWeaponScript _mopWeaponScript;

    protected override void CreateFun()
    {
        base.CreateFun();
        _mopWeaponScript = GetComponent<MopWeaponScript>();
    }

    protected override void SetMainWeaponImage()
    {
        switch (_mopWeaponScript.MopState)
        {
            case MopState.Normal:
                Singleton<UI_WeaponGroupScript>.Instance.mainWeaponImage.sprite = _imageSprite[0];
                Singleton<UI_WeaponGroupScript>.Instance.mainWeaponName = _name[0];
                break;
            case MopState.Wet:
                Singleton<UI_WeaponGroupScript>.Instance.mainWeaponImage.sprite = _imageSprite[1];
                Singleton<UI_WeaponGroupScript>.Instance.mainWeaponName = _name[1];
                break;
        }
    }
}
