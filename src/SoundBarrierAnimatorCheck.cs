/*
 * Relays animation events to the sound-barrier controller: PlayRun starts the loop animation, and
 * PlayLoop asks the controller to either end the effect or restart the loop.
 */
using UnityEngine;

public class SoundBarrierAnimatorCheck : MonoBehaviour
{
    [SerializeField] SoundBarrierAnimatorCtroller soundBarrierAnimatorCtroller;

    public void PlayRun()
    {
        soundBarrierAnimatorCtroller.PlayLoop();
    }

    public void PlayLoop()
    {
        soundBarrierAnimatorCtroller.PlayOver();
    }
}
