/*
 * Counts how long the player has stayed inside this trigger and raises Trigger once that time
 * reaches _targetTime, which CleanerOwlCharacterAI reads to decide when to attack.
 */
using UnityEngine;
using SolratroAdventure;

public class RayTargetingInspection : MonoBehaviour
{

    [SerializeField] private float _targetTime;
    [SerializeField] private float _nowTime;

    [SerializeField] private Character _character;

    [SerializeField] private bool _isTrigger;
    public bool Trigger { get { return _isTrigger;} }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            // Example: with _targetTime at 1.5, Trigger turns on after about 1.5 seconds of
            // continuous contact.
            _nowTime += 1 * Time.deltaTime;
        }
        // Checked for every staying collider, not only the player, but _nowTime grows only while
        // the player is present.
        if(_nowTime >= _targetTime)
        {
            _isTrigger = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Any collider leaving resets the count and clears Trigger, whatever its tag.
        _nowTime = 0;
        _isTrigger = false;
    }

}
