/*
 * Drives the umbrella's up-attack effects. TimeCountStart, called when an up attack begins, sets
 * UseFX, plays both stab spark animators and schedules a spawn after _timeCount seconds. That
 * spawn creates a random effect prefab only if the character is still in the up attack, and UseFX
 * drops once the character leaves that state. Spawned effects subscribe to destoryFX, so DestoryFX
 * removes all of them and stops the sparks.
 */
using UnityEngine;
using SolratroAdventure;

public class UnbrellaWeapon_FXManagerScript : MonoBehaviour
{
    [SerializeField]
    private UnbrellaWeaponScript unbrellaWeaponScript;
    private int fxNumber = -1;
    private Character charater;
    [SerializeField]
    private GameObject[] unbrellaEffect_FX;
    [SerializeField]
    private bool _timeCountStart = true;
    public UnityEngine.Events.UnityAction destoryFX = null;
    private bool _useFX;
    public bool UseFX
    {
        get
        {
            return _useFX;
        }
    }
    [SerializeField]
    private float _timeCount;

    [SerializeField]
    private Animator stabSpark_FX;
    [SerializeField]
    private Animator stabSpark_LFX;

    private void Start()
    {
        charater = unbrellaWeaponScript.Character;
    }

    private void Update()
    {
        CancelUseFX();
    }

    private void CancelUseFX()
    {
        if(_useFX && charater.MovementState != CharacterStates.MovementStates.Attack_UpA1)
        {
            _useFX = false;
        }
    }


    /// <summary>
    /// 播放动画
    /// </summary>
    public void PlayAnim()
    {
        
        // Integer Random.Range excludes its upper bound, giving indexes 0 to 3, so the array needs
        // at least four entries.
        int fxID = Random.Range(0, 4);
        GameObject _fx = Instantiate(unbrellaEffect_FX[fxID], this.transform.position, Quaternion.identity);
        _fx.transform.parent = this.transform.parent;
        // The float range is truncated, so 0 mirrors the effect on x while 1, or 2 at the exact
        // upper bound, keeps normal scale.
        fxID = (int)(Random.Range(0f, 2f));
        _fx.transform.localScale = new Vector3(fxID == 0 ? -1f : 1, 1, 1);
        _fx.GetComponent<UnbrellaWeapon_FXScript>().unbrellaWeapon_FXManagerScript = this;
        _fx.GetComponent<UnbrellaWeapon_FXScript>().AddRemoveAction();
        _fx.transform.parent = null;
    }

    public void DestoryFX()
    {
        destoryFX?.Invoke();
        StopStabSpark_FX();
    }
    /// <summary>
    /// 获取角色
    /// </summary>
    public Character GetCharacter()
    {
        return charater;
    }

    /// <summary>
    /// 开始计时
    /// </summary>
    public void TimeCountStart()
    {
        // Cancels any pending spawn, so repeated up attacks keep a single timer.
        CancelInvoke("SetFXCreat_True");
        Invoke("SetFXCreat_True", _timeCount);
        _useFX = true;
        PlayStabSpark_FX();
    }

    #region 插入和帧攻击特效
    /// <summary>
    /// 插入和帧攻击特效
    /// </summary>
    private void PlayStabSpark_FX()
    {
        stabSpark_FX.Play("FX_Stab_Anim");
        stabSpark_LFX.Play("FX_Stab_Anim");
    }

    /// <summary>
    /// 渐渐隐退
    /// </summary>
    public void FadeOutpStabSpark_FX()
    {
        stabSpark_FX.Play("FX_StabFinish_Anim");
        stabSpark_LFX.Play("FX_StabFinish_Anim");
    }

    /// <summary>
    /// 直接隐退
    /// </summary>
    public void StopStabSpark_FX()
    {
        stabSpark_FX.Play("No_Stab_Anim");
        stabSpark_LFX.Play("No_Stab_Anim");
    }

    #endregion
    /// <summary>
    /// 设置特效可以生成了
    /// </summary>
    private void SetFXCreat_True()
    {
        if(charater.MovementState == CharacterStates.MovementStates.Attack_UpA1)
            PlayAnim();
    }
}
