/*
 * Starts a searchlight animation once, at a random phase.
 */
using UnityEngine;

public class Prologue_BGSpot_Light_Script : MonoBehaviour
{
    private Animator animator;

    [SerializeField]
    private Vector2 randomRange;

    private float time;

    private bool isUse;

    private void Start()
    {

    }

    public void InitializationLight()
    {
        if(!isUse)
        {
            animator = GetComponent<Animator>();

            // Animator.Play reads this value as a normalized start time, so a range of 0 to 1
            // picks any point in the cycle.
            time = Random.Range(randomRange.x, randomRange.y);

            isUse = true;

            animator.Play("Searchlight_Z_Rotation_Animation", 0, time);
        }
    }
}
