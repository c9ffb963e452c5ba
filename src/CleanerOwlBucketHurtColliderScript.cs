/*
 * A trigger on the bucket that reacts to HitScript colliders aimed at its attackTarget or at All.
 * On a matching hit, it disables its own collider, calls the owl's BucketHurt, activates
 * bucketAmmo and hands it the hitting object.
 */
using SolratroAdventure;
using UnityEngine;

public class CleanerOwlBucketHurtColliderScript : MonoBehaviour
{
    public AttackTarget attackTarget;
    public CleanerOwl cleanerOwl;
    private BoxCollider2D _boxCollider2D;
    [SerializeField]
    private BucketAmmo bucketAmmo;

    void Start()
    {
        _boxCollider2D = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	private void OnTriggerEnter2D(Collider2D collision)
	{
        if (collision.GetComponent<HitScript>() == null)
        {
            return;
        }

        if (collision.GetComponent<HitScript>().AttackTarget == attackTarget || collision.GetComponent<HitScript>().AttackTarget == AttackTarget.All) // AmmoTupe(攻擊目標種類)==都可以，執行
        {
            // Disabling the collider first keeps later hits from triggering this again.
            _boxCollider2D.enabled = false;

            print("铁桶挨打了");
            cleanerOwl.BucketHurt();

            bucketAmmo.gameObject.SetActive(true);

            bucketAmmo.HurtCollider(collision.gameObject);
        }
    }
}
