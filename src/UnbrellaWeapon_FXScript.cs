/*
 * One spawned umbrella effect. It drops any parent when enabled and registers RemoveObj with the
 * manager's destoryFX, so a manager-wide clear destroys it. It can also ask the manager for
 * another effect while the character is still in the up attack.
 */
using UnityEngine;
using SolratroAdventure;
public class UnbrellaWeapon_FXScript : MonoBehaviour
{
    public UnbrellaWeapon_FXManagerScript unbrellaWeapon_FXManagerScript;
    private void OnEnable()
    {
        this.transform.parent = null;
    }

    public void AddRemoveAction()
    {
        unbrellaWeapon_FXManagerScript.destoryFX += RemoveObj;
    }

    public void PlayAnim()
    {
        if(unbrellaWeapon_FXManagerScript.GetCharacter().MovementState == CharacterStates.MovementStates.Attack_UpA1)
            unbrellaWeapon_FXManagerScript.PlayAnim();
    }

    public void RemoveObj()
    {
        // Unsubscribes before destroying, so destoryFX holds no handler for a destroyed object.
        unbrellaWeapon_FXManagerScript.destoryFX -= RemoveObj;
        Destroy(gameObject);
    }
}
