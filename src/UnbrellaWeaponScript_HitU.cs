/*
 * Turns a separate hit collider object on while the umbrella's character rises and off once it
 * stops rising. It takes the character's rigidbody from UnbrellaWeaponScript after a 0.1 s wait.
 * The check runs each frame only once that reference exists.
 */
using UnityEngine;

public class UnbrellaWeaponScript_HitU : MonoBehaviour
{
    [SerializeField]
    private UnbrellaWeaponScript unbrellaWeaponScript;
    [SerializeField]
    private Rigidbody2D _rigidbody2D;
    [SerializeField]
    private BoxCollider2D _collider2D;
    [SerializeField]
    private float vY;

    private void Start()
    {
        unbrellaWeaponScript = GetComponent<UnbrellaWeaponScript>();
        Singleton<SolratroToolsAsync>.Instance.SolratroWait(0.1f, GetRigidbody2D);
    }

    private void GetRigidbody2D()
    {
        _rigidbody2D = unbrellaWeaponScript.Rigidbody2D;
    }

    private void Update()
    {

        if (_rigidbody2D != null)
        {
            HitColliderEnableCheck();
        }

    }
    public void HitColliderEnableCheck()
    {
        vY = _rigidbody2D.velocity.y;
        // A velocity of 0 counts as not rising, so the object is off at rest; the active checks
        // keep SetActive from being called every frame.
        if (_rigidbody2D.velocity.y > 0 && _collider2D.gameObject.active == false)
        {
            print("执行检测1");
            _collider2D.gameObject.SetActive(true);
        }
        else if (_rigidbody2D.velocity.y <= 0 && _collider2D.gameObject.active == true)
        {
            print("执行检测0");        
            _collider2D.gameObject.SetActive(false);
        }

    }

    public void HitColliderEnableClose()
    {
        // Disables the collider component itself, apart from the object toggling done in
        // HitColliderEnableCheck.
        _collider2D.enabled = false;
    }

}
