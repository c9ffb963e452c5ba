/*
 * Animation hooks for the stab spark effect: one fades it out once the manager no longer reports
 * UseFX, and the other cuts it off at once.
 */
using UnityEngine;

public class UnbrellaWeaponStabSpark_FXScript : MonoBehaviour
{
    [SerializeField]
    private UnbrellaWeapon_FXManagerScript unbrellaWeapon_FXManagerScript;
    public void AnimCheck()
    {
        if (!unbrellaWeapon_FXManagerScript.UseFX)
        {
            unbrellaWeapon_FXManagerScript.FadeOutpStabSpark_FX();
        }
    }

    public void StopAnim()
    {
        unbrellaWeapon_FXManagerScript.StopStabSpark_FX();
    }
}
