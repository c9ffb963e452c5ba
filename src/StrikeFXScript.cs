/*
 * Pooled hit effect: SetAnimator swaps in the animator controller and the pool, and disabling the
 * object, as ReleaseObj does, returns it to that pool.
 */
using UnityEngine;


public class StrikeFXScript : MonoBehaviour
{
    [SerializeField] private StrikeFXPoolScript _strikeFXPoolScript;
    [SerializeField] private Animator _strikeAnimatorSprite;

    public void SetAnimator(RuntimeAnimatorController runtimeAnimatorController, StrikeFXPoolScript strikeFXPoolScript)
    {
        _strikeAnimatorSprite = GetComponent<Animator>();
        _strikeFXPoolScript = strikeFXPoolScript;
        _strikeAnimatorSprite.runtimeAnimatorController = runtimeAnimatorController;
    }
    public void ReleaseObj()
    {
        gameObject.SetActive(false);

    }
    private void OnDisable()
    {
        // Runs on any disable, not only through ReleaseObj, so every deactivation releases the
        // object to the pool.
        _strikeFXPoolScript.pool.Release(gameObject);
    }


}
