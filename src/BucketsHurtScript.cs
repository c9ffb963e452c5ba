/*
 * Hurt receiver for a bucket that breaks on its first accepted hit.
 */
using SolratroAdventure;
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class BucketsHurtScript : CharacterHurtScript
{
    [SerializeField]
    public GameObject[] hitEffects; // 特效物件
    [SerializeField]
    private Animator animator;
	private AnimatorStateInfo animatorState;
    [SerializeField]
    private GameObject bucketObj;
    /// <summary>
    /// Spawns the first hit effect with its child Light's Light2D and sets the container's
    /// Character to Running_To_Hurt. It then destroys both the bucket and this object. hitEffects
    /// must be non-empty, and that effect needs a child named "Light".
    /// </summary>
    protected override void AddHitEvent()
	{
        //生成被击中特效
        Singleton<StrikeFXPoolSpawner>.Instance.Spawn(hitEffects[0].GetComponent<Animator>().runtimeAnimatorController, this.gameObject, this.gameObject, new HitScriptOption(), GetLight2D(hitEffects[0]));

        _container.GetComponent<Character>().MovementState
    = CharacterStates.MovementStates.Running_To_Hurt;

        Destroy(bucketObj);
        Destroy(this.gameObject);
    }


    protected Light2D GetLight2D(GameObject gameObject)
    {
        return gameObject.transform.Find("Light").GetComponent<Light2D>();
    }
}
