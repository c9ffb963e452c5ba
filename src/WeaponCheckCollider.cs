/*
 * Shows or hides a wall object depending on whether a main weapon is equipped, rechecked every
 * physics step while any collider stays in this trigger.
 */
using UnityEngine;

public class WeaponCheckCollider : MonoBehaviour
{
    [SerializeField] private GameObject _wall;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        WeaponCheckForWall();
    }

    void WeaponCheckForWall()
    {
        // The wall is hidden when mainWeaponName holds text, and shown when it is null or empty.
        // The collider in the trigger is not examined.
        if (Singleton<UI_WeaponGroupScript>.Instance.mainWeaponName != "" && Singleton<UI_WeaponGroupScript>.Instance.mainWeaponName != null)
        {
            _wall.SetActive(false);
        }
        else if (Singleton<UI_WeaponGroupScript>.Instance.mainWeaponName == "" || Singleton<UI_WeaponGroupScript>.Instance.mainWeaponName == null)
        {
            _wall.SetActive(true);
        }
    }
}
