/*
 * Plays the sound-barrier effect on two animators in step. PlayPre marks a rush and delays the pre
 * animation by one second, PlayEnd clears the rush and cancels that delay, and PlayOver picks the
 * ending or another loop.
 */
using UnityEngine;

public class SoundBarrierAnimatorCtroller : MonoBehaviour
{
    [SerializeField] Animator[] animators;

    /// <summary>
    /// Set by PlayPre and cleared by PlayEnd; PlayOver reads it to decide whether the effect keeps
    /// looping.
    /// </summary>
    bool isRush;

    public void PlayPre()
    {
        // The one-second delay matches the bull's one-second Covert build-up before it runs.
        Invoke("PlayPreAnim",1);
        isRush = true;
    }
    void PlayPreAnim()
    {
        animators[0].Play("SoundBarrier_Pre");
        animators[1].Play("SoundBarrier_Pre");
    }

    public void PlayLoop()
    {
        animators[0].Play("SoundBarrier");
        animators[1].Play("SoundBarrier");
    }


    public void PlayEnd()
    {
        isRush = false;
        // Cancelling here means a dash stopped within its first second never shows the pre
        // animation.
        CancelInvoke("PlayPreAnim");
    }

    public void PlayOver()
    {
        if(isRush == false)
        {
            animators[0].Play("SoundBarrier_Over");
            animators[1].Play("SoundBarrier_Over");
        }
        else
        {
            // While the rush is still on, the loop restarts from time 0 instead of moving on to
            // the over animation.
            animators[0].Play("SoundBarrier", 0, 0);
            animators[1].Play("SoundBarrier", 0, 0);
        }
    }



}
