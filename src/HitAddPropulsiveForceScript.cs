/*
 * Adds knockback to the sibling HitScript's character hits: PropulsiveForce becomes -force when
 * this object is to the character's right, and +force otherwise, including equal positions.
 */
using SolratroAdventure;
using UnityEngine;

public class HitAddPropulsiveForceScript : MonoBehaviour
{
    private HitScript hitScript;

    [SerializeField]
    private float force;

    void Start()
    {
        if (hitScript == null) 
        {
            hitScript = GetComponent<HitScript>();
        }
        hitScript.AttackFun_Character += AddPropulsiveForce;
    }

    void AddPropulsiveForce(Character character) 
    {
        character.PropulsiveForce = transform.position.x - character.transform.position.x > 0 ? -force : force;
    }

}
