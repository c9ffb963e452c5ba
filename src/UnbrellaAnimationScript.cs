/*
 * Animates the Unbrella weapon from two sources. The umbrella state from UnbrellaWeaponScript is
 * played directly as named clips whenever it changes. The slot's weapon state in the character is
 * played through PlayAnim, like the other weapons. Each frame it also closes the umbrella when
 * another weapon was used last during an attack, and forces the Attack_C1p clip when the movement
 * state and slot state disagree about it.
 */
using UnityEngine;
[RequireComponent(typeof(UnbrellaWeaponScript))]
public class UnbrellaAnimationScript : BaseWeaponAnimationScript
{
    private UnbrellaWeaponScript unbrellaWeaponScript;
    public Unbrella unbrella;
    private SolratroAdventure.CharacterStates.CharacterItemConditions characterItemConditions;
    private string weaponName;
    private IWeaponUseName weaponUseName;
    #region 生命周期方法

    private void Start()
    {
        // RequireComponent ensures the weapon script is on this object; character and
        // weaponUseName are taken from it before StartLoad runs.
        unbrellaWeaponScript = GetComponent<UnbrellaWeaponScript>();
        character = unbrellaWeaponScript.Character;
        weaponUseName = character.GetComponent<IWeaponUseName>();
        StartLoad();
    }

    private void Update()
    {
        if (unbrella != unbrellaWeaponScript.GetUnbrella())
        {
            unbrella = unbrellaWeaponScript.GetUnbrella();
            WeaponAnimConditions();
        }
        CancelUnbrellaFloat();

        if (weaponState != character.WeaponState[solratroBaseWeaponScript.WeaponAnimID])
        {
            weaponState = character.WeaponState[solratroBaseWeaponScript.WeaponAnimID];
            PlayAnim(weaponState);
        }

        // weaponState is not changed here, so the clip is replayed every frame until the slot
        // state also reaches Attack_C1p.
        if (character.MovementState == SolratroAdventure.CharacterStates.MovementStates.Attack_C1p && weaponState!= SolratroAdventure.CharacterStates.MovementStates.Attack_C1p)
        {
            print("当前攻击卡死，执行这条语句对卡死进行紧急修复");
            Attack_C1p();
        }

    }
    #endregion
    /// <summary>
    /// 当切换其他武器取消武器
    /// </summary>
    private void CancelUnbrellaFloat()
    {
        // Any last-used name other than the literal Unbrella, while the character is attacking,
        // closes the umbrella.
        if(weaponUseName.GetWeaponName() != "Unbrella" && character.Attacking)
        {
            unbrellaWeaponScript.OpeningUnbrellaToClose();
        }    
    }

    #region 动画状态方法
    private void WeaponAnimConditions()
    {
        switch (unbrella)
        {
            case Unbrella.Opening:
                OpeningUnbrellaAnim();
                break;
            case Unbrella.Open:
                OpenedUnbrellaAnim();
                break;
            case Unbrella.Closed:
                CloseUnbrellaAnim();
                break;
            case Unbrella.None:
                NormalUnbrellaAnim();
                break;
            default:
                break;
        }
    }

    private void NormalUnbrellaAnim()
    {
        baseAnimator.Play("NoAttack");
    }

    private void OpeningUnbrellaAnim()
    {
        baseAnimator.Play("OpeningUnbrella");
    }

    private void OpenedUnbrellaAnim()
    {
        baseAnimator.Play("OpenedUnbrella");
    }

    private void CloseUnbrellaAnim()
    {
        baseAnimator.Play("CloseUnbrella");
    }
    private void Attack_C1p()
    {
        baseAnimator.Play("Attack_C1p");
    }

    #endregion

}
