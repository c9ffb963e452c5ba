/*
 * Base enemy AI whose setup runs in two hooks: Awake calls GetCharacter, then Start calls
 * AddEvent. Both hooks are empty here and exist for subclasses. UpdateFun and Move are also hooks,
 * but nothing here calls them. CharacterHurtScript raises AttackTimeCount against AttackCDTime to
 * recover attack time.
 */
using SolratroAdventure;
using UnityEngine;

public class BaseEnemyCharacterAI : MonoBehaviour 
{
    [SerializeField]
    protected GameObject _playerTarget;
	[SerializeField]
	protected float _attackTimeCount;
    [SerializeField]//設定每幾秒發動攻擊
    protected float _attackCDTime = 2f;
	[SerializeField]
	protected bool _isAlert; // 是否警戒
    [SerializeField]
    protected bool _isTriggerAlertOnly; // 是否為只有觸發警戒區域才會活動
	[SerializeField]
    protected bool _isForeverAlert; // 無限警戒(意思是從初始化開始就會啟用且永不停歇)
	private bool _isActive;




    public bool IsActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }
	public float AttackTimeCount
	{
		get { return _attackTimeCount; }
		set { _attackTimeCount = value; }
	}
	public float AttackCDTime
	{
		get { return _attackCDTime; }
		set { _attackCDTime = value; }
	}
	/// <summary>
	/// Alert and TriggerAlertOnly are write-only; ForeverAlert below is read-only.
	/// </summary>
	public bool Alert
	{
		set { _isAlert = value; }
	}
	public bool TriggerAlertOnly
	{
		set { _isTriggerAlertOnly = value; }
	}
	public bool ForeverAlert => _isForeverAlert;
    private void Awake()
    {
        GetCharacter();
    }
    protected virtual void GetCharacter()
    {
        
    }
    // Start is called before the first frame update
    void Start()
    {
        AddEvent();
    }

    // Update is called once per frame
    void Update()
    {
    }

    virtual protected void UpdateFun()
    {

    }

    virtual protected void Move()
    {
    }

    /// <summary>
    /// Despite its name, this is a setter that stores the target object.
    /// </summary>
    public void GetPlayerTarget(GameObject playerTarget)
    {
        _playerTarget = playerTarget;
    }

	virtual protected void AddEvent()
    {

    }
}
