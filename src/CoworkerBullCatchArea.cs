/*
 * Lets the bull catch a character: a collider entering this area whose hurt script targets Enemy
 * is handed to the bull's catch routine.
 */
using UnityEngine;

public class CoworkerBullCatchArea : MonoBehaviour
{
    [SerializeField] CoworkerBull coworkerBull;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.GetComponent<CharacterHurtScript>() != null)
        {
            if (collision.GetComponent<CharacterHurtScript>().attackTarget == AttackTarget.Enemy)
            {
                // Uses false, the catch direction, and passes the hurt script's container object,
                // which the bull takes only if it holds nothing yet.
                coworkerBull.SwitchCatchAnimator(false, collision.GetComponent<CharacterHurtScript>().GetContainer().gameObject);

            }
        }
    }
}
