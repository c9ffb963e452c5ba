/*
 * Replays the particle system at most every half second while the linked ball exists; once the
 * ball is destroyed, stops emission, detaches and self-destructs after three seconds.
 */
using UnityEngine;

public class CoffeeParticleFXScript : MonoBehaviour {

    [SerializeField] private CoffeeWaterBallScript CoffeeWaterBallScript;
    private ParticleSystem p;

    void Start() {
        p = GetComponent<ParticleSystem>(); // Cache to avoid GetComponent every frame!
    }

    /// <summary>
    /// Starting at 0.5 lets the first Update exceed the threshold, so emission begins immediately.
    /// </summary>
    private float time_ = 0.5f;
    void Update()
    {
        time_ += Time.deltaTime;

        if (time_ > 0.5f && p.isEmitting == false && CoffeeWaterBallScript != null)
        {
            p.Play();
            time_ = 0.0f;   
        }
        else if (CoffeeWaterBallScript == null)
        {
            p.Stop();
            // Unparenting keeps this object alive if its parent is destroyed.
            transform.parent = null;
            Destroy(gameObject, 3f);
        }


    }
}
