/*
 * Loads the cup animations at start and runs the shared Updated step each frame.
 */
using UnityEngine;

public class CoffeeCupAnimationScript : CupAnimationScript
{
    void Start()
    {
        StartLoad();
    }

    void Update()
    {
        Updated();
    }
}
