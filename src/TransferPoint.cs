/*
 * Teleports the player through a trigger zone. While a grounded Player overlaps the zone, Enter is
 * hooked onto the character's eventEnter and a key icon is shown. Leaving the zone or becoming
 * airborne unhooks Enter and hides the icon. Enter locks control and hurt colliders, fades out,
 * and two seconds later toggles objects and moves the player. The camera snaps to the new spot,
 * and control returns one second after the move. With auto-save on, the checkpoint is written to
 * PlayerPrefs at once, before any of the delayed steps run.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using SolratroAdventure;
using UnityEngine;
using UnityEngine.Events;
using CharacterController = SolratroAdventure.CharacterController;

public class TransferPoint : ItemScript
{

    /// <summary>
    /// World-space destination used for the player, the camera trigger object and the saved respawn
    /// X/Y, with the saved Z fixed at 0.
    /// </summary>
    [SerializeField] private Vector2 targetPosition;
    /// <summary>
    /// Optional object carrying ProCamera2DTriggerBoundaries; when it is null, every camera step
    /// and the camera-area saving are skipped.
    /// </summary>
    [SerializeField] private GameObject _cameraMoveObj;
    
    [SerializeField] private GameObject[] _needOpenPrefab;
    [SerializeField] private GameObject[] _needClosePrefab;
    
    /// <summary>
    /// Holds the horizontal (x) and vertical (y) follow smoothness between zeroing them and
    /// restoring them in a later delayed callback.
    /// </summary>
    private Vector2 _smoothness;

    //进入事件
    public UnityAction enterEvent;

    //跳出事件
    public UnityAction exitEvent;


    //跳出事件(带有参数,传送者)
    public UnityAction<GameObject> exitEvent_GameObject;

    //进入触发音效

    [SerializeField] private GameObject _enterSound;
    
    [SerializeField] private bool _AutoSaveMode;

    [SerializeField] private string _autoSaveName;
    
    /// <summary>
    /// A value of -1 keeps the current music; any other index is played on Enter and also saved as
    /// the default when auto-saving.
    /// </summary>
    [SerializeField] private int _switchDefaultBackgroundMusicIndex=-1;

    private void OnTriggerEnter2D(Collider2D collision)
    {

    }

    /// <summary>
    /// Runs on every physics step of the overlap, so the eventEnter null check is what stops Enter
    /// from being added again each frame.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (CharacterModeCheck(collision))
        {
            // If eventEnter already has any handler, including one from another point, this point
            // does not attach.
            if(collision.tag== "Player"&& collision.GetComponent<Character>().Ground && collision.GetComponent<Character>().eventEnter==null)
            {
                collision.GetComponent<Character>().eventEnter += Enter;
                _itemTakeKeyIcon.SetActive(true);
                // The icon group is looked up under the parent each time the prompt is shown.
                actionIconcTypeScript = transform.parent.transform.Find("IconGroup").transform.GetComponent<ActionIconcTypeScript>();
                actionIconcTypeScript.SwitchIcon();
            }
            else if(collision.tag == "Player" && !collision.GetComponent<Character>().Ground && collision.GetComponent<Character>().eventEnter != null)
            {
                // An airborne player loses the handler, so teleporting can only start from the
                // ground.
                collision.GetComponent<Character>().eventEnter -= Enter;
                _itemTakeKeyIcon.SetActive(false);
              
            }          
        }

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (CharacterModeCheck(collision))
        {
            if (collision.tag == "Player")
            {
                _itemTakeKeyIcon.SetActive(false);
            }
            // Enter is removed for any collider that passes the mode check, while the icon is
            // hidden only for the Player tag.
            collision.GetComponent<Character>().eventEnter -= Enter;
        }
    }

    //拾取道具

    public override void GetItem(UnityEngine.GameObject Character)
    {
      
    }

    //进入传送点,传送玩家到指定的位置
    private void Enter(GameObject gameObject)
    {
        #region 封禁无法操作程序,防止玩家在过场动画播放的时候进行操作
        // Control and hurt colliders stay off until the innermost callback, 2 + 0.5 + 0.5 = 3
        // seconds later, so the player can neither act nor take damage during the transition.
        print(gameObject.gameObject.name+"进入传送");
        //玩家角色脚本关闭
        gameObject.GetComponent<CharacterController>().ControllerEnable = false;
        //玩家角色伤害体关闭

        for (int i = 0; i < gameObject.GetComponent<Character>().hurtCollider2Ds.Length; i++)
        {
            gameObject.GetComponent<Character>().hurtCollider2Ds[i].enabled= false;
        }


        //空闲状态
        gameObject.GetComponent<Character>().Idle();

        #endregion

        //传送时触发执行(事件类执行)

        enterEvent?.Invoke();

        //播放特效声音
        SoundEffectManager.Instance.PlaySoundEffect(_enterSound);

        //如果不为-1,那么切换默认背景音乐
        if(_switchDefaultBackgroundMusicIndex != -1)
        BackgroundMusicManager.Instance.SwitchBackgroundMusic(_switchDefaultBackgroundMusicIndex);

        //对屏幕进行变黑操作
        SolratroToolsFade.Instance.FadeOut(3f);

        //时间间隔执行,执行效果
        SolratroToolsAsync.Instance.SolratroWait( 2f, () =>
            {
                //开启应该开启的Prefab
                OpenPrefab();


                //传送玩家到指定的位置                                                 
                gameObject.transform.position = targetPosition;

                //在角色传送的时候执行(事件类执行)
                exitEvent?.Invoke();
                // Passes the moved object so listeners receive it already at targetPosition.
                exitEvent_GameObject?.Invoke(gameObject);

                //记录下平滑程度,再将视角跟随的平滑程度变0
                if (_cameraMoveObj!= null){
                    // Saves both axes through the trigger's ProCamera2D and then zeroes them, so
                    // the camera jumps to the destination instead of panning across to it.
                    _smoothness = new Vector2(_cameraMoveObj.GetComponent<ProCamera2DTriggerBoundaries>().ProCamera2D.GetComponent<ProCamera2D>().HorizontalFollowSmoothness, _cameraMoveObj.GetComponent<ProCamera2DTriggerBoundaries>().ProCamera2D.GetComponent<ProCamera2D>().VerticalFollowSmoothness);
                    _cameraMoveObj.GetComponent<ProCamera2DTriggerBoundaries>().ProCamera2D.GetComponent<ProCamera2D>().HorizontalFollowSmoothness = 0;
                    _cameraMoveObj.GetComponent<ProCamera2DTriggerBoundaries>().ProCamera2D.GetComponent<ProCamera2D>().VerticalFollowSmoothness = 0;
                }




                //关闭应该关闭的Prefab
                ClosePrefab();


                //玩家不能移动,回归屏幕,暂停0.5s
                SolratroToolsAsync.Instance.SolratroWait(0.5f, () =>
                {

                    //转换摄像机的位置
                    //玩家传送点正的位置将其转换成摄像机的位置,然后再进行摄像机对角色的跟踪(玩家不允许操作)
                    if (_cameraMoveObj != null)
                    {
                        // Half a second after the move, the boundaries trigger is placed at the
                        // destination and activated.
                        _cameraMoveObj.transform.position = targetPosition;
                        _cameraMoveObj.SetActive(true);
                    }


                    //停顿一定时间再将视角跟随的平滑程度还原
                    SolratroToolsAsync.Instance.SolratroWait(0.5f, () =>
                    {
                        if (_cameraMoveObj != null)
                        {
                            // Restores the saved smoothness one second after the move.
                            _cameraMoveObj.GetComponent<ProCamera2DTriggerBoundaries>().ProCamera2D.GetComponent<ProCamera2D>().HorizontalFollowSmoothness = _smoothness.x;
                            _cameraMoveObj.GetComponent<ProCamera2DTriggerBoundaries>().ProCamera2D.GetComponent<ProCamera2D>().VerticalFollowSmoothness = _smoothness.y;
                        }

                        //玩家角色脚本打开
                        gameObject.GetComponent<CharacterController>().ControllerEnable = true;
                        //玩家角色伤害体打开
                        for (int i = 0; i < gameObject.GetComponent<Character>().hurtCollider2Ds.Length; i++)
                        {
                            gameObject.GetComponent<Character>().hurtCollider2Ds[i].enabled = true;
                        }

                    });
                });
            });

        //将传送点设置为记录点
        if (_AutoSaveMode)
        {
            // These writes happen when Enter is called, before the fade and before the player is
            // actually moved.
            PlayerPrefs.SetString("ScenecheckPointName", _autoSaveName);
            //传送点位置设置为玩家位置
            PlayerPrefs.SetFloat("SceneRelifePositionX", targetPosition.x);
            PlayerPrefs.SetFloat("SceneRelifePositionY", targetPosition.y);
            PlayerPrefs.SetFloat("SceneRelifePositionZ", 0);
            //背景音乐
            if (_switchDefaultBackgroundMusicIndex != -1)
            PlayerPrefs.SetInt("DefaultBackgroundMusic", _switchDefaultBackgroundMusicIndex);
            //摄像机区域
            if (_cameraMoveObj != null)
            {
                // Stores the trigger's four boundaries alongside the respawn point.
                PlayerPrefs.SetFloat("SceneRelifeCameraAreaTop", _cameraMoveObj.GetComponent<ProCamera2DTriggerBoundaries>().TopBoundary);
                PlayerPrefs.SetFloat("SceneRelifeCameraAreaBottom", _cameraMoveObj.GetComponent<ProCamera2DTriggerBoundaries>().BottomBoundary);
                PlayerPrefs.SetFloat("SceneRelifeCameraAreaLeft", _cameraMoveObj.GetComponent<ProCamera2DTriggerBoundaries>().LeftBoundary);
                PlayerPrefs.SetFloat("SceneRelifeCameraAreaRight", _cameraMoveObj.GetComponent<ProCamera2DTriggerBoundaries>().RightBoundary);
            }
        }

    }

    //传送时打开Prefab
    private void OpenPrefab()
    {
        // An empty array returns early, which only skips a loop that would not run anyway.
        if(_needOpenPrefab.Length == 0) { return; }

        for (int i = 0; i < _needOpenPrefab.Length; i++)
        {
            _needOpenPrefab[i].SetActive(true);
        }
    }


    //传送时关闭Prefab
    private void ClosePrefab()
    {
        // This runs after the move, while OpenPrefab runs before it, so an object listed in both
        // arrays ends up inactive.
        if (_needClosePrefab.Length == 0) { return; }

        for (int i = 0; i < _needClosePrefab.Length; i++)
        {
            _needClosePrefab[i].SetActive(false);
        }
    }





}
