/*
 * Drives the single dialogue window. Triggers fill storyTextSystemValue and queue line callbacks.
 * WindowShow tweens the window open and runs the prepared callback, and TextShow then resolves the
 * portrait, name and text from their indices. While the window is open, Update reads input: attack
 * or jump finishes the typewriter, attack with the arrow showing advances through TheNextText, and
 * holding Escape fills a skip gauge that invokes skipStory. When no next line is queued,
 * WindowHide tweens the window shut and fires OnCompleteFunction once. The window is placed at a
 * fixed spot or above or below the player's screen height, and shaking jitters around the last
 * placed spot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Febucci.UI;
using Febucci.UI.Examples;
using UnityEngine.UI;
using UnityEngine.Events;
using SolratroAdventure.Controller;
using DG.Tweening;
using UnityEngine.InputSystem;

/// <summary>
/// 这个就是文字的主体内容
/// </summary>
public class StoryTextSystem : Singleton<StoryTextSystem>
{
    /// <summary>
    /// 文字播放系统的核心
    /// </summary>
    [Header("---------------文字显示的核心功能脚本----------------------")]
    [SerializeField]
    private TextAnimatorPlayer textAnimatorPlayer;

    /// <summary>
    /// 文字显示的文本系统
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI text;

    /// <summary>
    /// 角色名字的显示文本
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI characterName;

    /// <summary>
    /// 发声器
    /// </summary>
    [SerializeField]
    private TAnimSoundWriter animSoundWriter;

    /// <summary>
    /// 头像图标
    /// </summary>
    [SerializeField]
    private Image faceImage;

    /// <summary>
    /// 头像图片集合
    /// </summary>
    [Header("---------------头像图--------------------------------------")]
    [SerializeField]
    private List<StoryHeadImageScriptableObject> _headImage;

    /// <summary>
    /// 角色语音集合
    /// </summary>
    [Header("---------------角色语音集----------------------------------")]
    [SerializeField]
    private List<StoryCharacterSoundScriptableObject> _characterSound;

    /// <summary>
    /// 字体的大小
    /// </summary>
    [SerializeField]
    private int _fontSize = 12;

    /// <summary>
    /// 文本路径
    /// </summary>
    [Header("---------------文本路径-----------------")]
    [SerializeField]
    private string textPath;

    /// <summary>
    /// 文字的核心脚本
    /// </summary>
    [Header("---------------这个是文本的ScriptObject---------------------")]
    [SerializeField]
    protected StoryTextScriptableObject _storyTextScriptableObject;


    /// <summary>
    /// 窗口的背景ScriptObject
    /// </summary>
    [Header("--------------这个是边框底色的ScriptObject------------------")]
    [SerializeField]
    private StoryWindowBackgroundScriptObject _backgroundScriptObject;

    /// <summary>
    /// 背景图
    /// </summary>
    [SerializeField]
    private Image backgroundSprite;

    /// <summary>
    /// 边框行的图
    /// </summary>
    [SerializeField]
    private Image backgroundImageLine;


    /// <summary>
    /// 箭头的可视化
    /// </summary>
    [Header("--------------这个是下拉箭头的的ScriptObject------------------")]
    [SerializeField]
    private StoryWindowArrowScriptObject _arrowScriptObject;

    /// <summary>
    /// 自动文字跳转方法
    /// </summary>
    [Header("--------------关于文字跳转的相关设置--------------------------")]
    [SerializeField]
    private bool _isAutoSkipText;

    /// <summary>
    /// 箭头的实体化对象
    /// </summary>
    [SerializeField]
    private GameObject _arrowObject;


    /// <summary>
    /// 是否采用默认的位置
    /// </summary>
    [Header("默认位置")]
    [SerializeField]
    private bool _isUseAbsolutePosition;

    /// <summary>
    /// 绝对系列需要坐标系
    /// </summary>
    [SerializeField]
    private AbsoluteStoryWindowPosition _absoluteStoryWindowPosition;

    /// <summary>
    /// 智能跟随的目标物体
    /// </summary>
    [Header("智能位置")]
    [SerializeField]
    private GameObject _triggerGameObjectPosition;

    /// <summary>
    /// 设置头像图片集合
    /// </summary>
    public List<StoryHeadImageScriptableObject> HeadImage { set => _headImage = value; }


    /// <summary>
    /// 语音数组。
    /// </summary>
    public List<StoryCharacterSoundScriptableObject> CharacterSound { set => _characterSound = value; }

    /// <summary>
    /// 窗口的背景图
    /// </summary>
    /// <value></value>
    public StoryWindowBackgroundScriptObject BackgroundScriptObject { set => _backgroundScriptObject = value; }

    /// <summary>
    /// 窗口的箭头下标
    /// </summary>
    /// <value></value>
    public StoryWindowArrowScriptObject ArrowScriptObject { set => _arrowScriptObject = value; }

    /// <summary>
    /// 窗口的开启模式
    /// </summary>
    /// <value></value>
    public bool AbsolutePosition { get => _isUseAbsolutePosition; set => _isUseAbsolutePosition = value; }

    /// <summary>
    /// This is the target used for intelligent placement. If it is still null at Start,
    /// FindTriggerGameObject looks for the player.
    /// </summary>
    public GameObject TriggerGameObjectPosition { set => _triggerGameObjectPosition = value; }

    /// <summary>
    /// 调用方法来设置对应的内容
    /// </summary>
    /// <param name="value"></param>
    public void SetStoryTextSystemValue(StoryTextSystemValue value)
    {
        storyTextSystemValue = value;
        // soundID must be a valid index into _characterSound. The voice set is swapped and played
        // as soon as the value is stored.
        SetCharacterSound(storyTextSystemValue.soundID);
    }

    //启动
    private void Start()
    {
        // _run stays false until Start, so window placement and shaking do nothing before the
        // scene has started this object.
        _run = true;
        originalPosition = transform.position;  //获取原始位置
        // TextShowed runs when the typewriter finishes, and that is what reveals the continue
        // arrow.
        textAnimatorPlayer.onTextShowed.AddListener(TextShowed);    //添加文字播放完毕的负责播放事件
        FindTriggerGameObject();    //从场景中寻找角色的Gameobject

    }


    /// <summary>
    /// 寻找触发的物体
    /// </summary>
    private void FindTriggerGameObject()
    {
        // The search happens only when no target is assigned. GameObject.Find returns null when
        // nothing is named Character, and reading its tag then throws; the catch prints the
        // message. An object with that name but without the Player tag leaves the target null.
        if (_triggerGameObjectPosition == null)     //判断这个触发对象是否存在
        {
            try
            {
                var _gameObject = GameObject.Find("Character");
                if (_gameObject.tag == "Player")
                {
                    _triggerGameObjectPosition = _gameObject;
                }
            }
            catch (Exception)
            {
                print("场景内不存在名称为Character的玩家角色，请检查后重试。(脚本StoryTextSystem触发)");
            }
        }
    }

    //循环
    private void Update()
    {
        // Input is read only while _open is true. _open is set at the end of the opening tween and
        // cleared at the start of WindowHide.
        if (_open)
        {
            {
                // In auto text mode, attack and jump do not finish the typewriter early.
                if (!storyTextSystemValue.autoText)     //自动更换方法存在的时候不能用到跳转
                {
                    if (Singleton<SolratroInput>.Instance.AttackKeyDown() || Singleton<SolratroInput>.Instance.JumpKeyDown())
                    {
                        FastShowText();
                    }
                }
                // The arrow appears only once the text has finished. An attack press during typing
                // therefore only completes the text, and a later press moves on to the next line.
                if (Singleton<SolratroInput>.Instance.AttackKeyDown() && _arrowObject.gameObject.active)
                {
                    TheNextText();
                }
            }

            // While Escape is held, the gauge grows each frame. The return skips the reset below,
            // so the gauge only keeps its value while the key stays down.
            if (Input.GetKey(KeyCode.Escape))
            {
                SkipStoryButton();
                return;
            }

            if (!Input.GetKey(KeyCode.Escape))
            {
                // Letting go of Escape sets the gauge back to zero, so a skip needs one continuous
                // hold.
                if (_skipTime != 0)
                {
                    _skipTime = 0;
                    skipImageGroup[0].fillAmount = 0;
                    skipImageGroup[1].fillAmount = 0;
                }
            }
        }
    }

    private void SkipStoryButton()
    {
        // The gauge gains 3 per second and triggers above 2, about 0.67 seconds of holding. At 60
        // frames per second it gains 0.05 per frame and passes 2 on the 41st frame. The second
        // image shows progress as _skipTime / 2.
        _skipTime += 3 * Time.deltaTime;
        skipImageGroup[0].fillAmount = 1;
        skipImageGroup[1].fillAmount = _skipTime / 2;
        if (_skipTime > 2)
        {
            // This fires on every frame the hold passes the threshold while the window is open.
            // The triggers' SkipStory hides the window, which clears _open, and sets skipStory to
            // null.
            skipStory?.Invoke();
        }
    }

    public void LoadSoText(string path)
    {
        // Loads into the system's own text object, which TextShow reads names and lines from.
        LoadTextFile(path, _storyTextScriptableObject);
    }

    /// <summary>
    /// 设置背景信息，并且更换对话框的颜色信息。
    /// </summary>
    /// <param name="id"></param>
    public void SetBackground(int id)
    {
        // id must index both backgroundLine and backgroundSprite. A null entry clears that image's
        // sprite instead of keeping the previous one.
        if (_backgroundScriptObject.backgroundLine[id] != null)     //是否为空，如果不为空，设置对应的信息，为空只有让这个为空
        {
            backgroundImageLine.sprite = _backgroundScriptObject.backgroundLine[id];
        }
        else
        {
            backgroundImageLine.sprite = null;
        }

        if (_backgroundScriptObject.backgroundSprite[id] != null)
        {
            backgroundSprite.sprite = _backgroundScriptObject.backgroundSprite[id];
        }
        else
        {
            backgroundSprite.sprite = null;
        }
    }

    /// <summary>
    /// 设置窗口显示的位置
    /// </summary>
    /// <param name="positionID"></param>
    public void SetAbsoluteStoryWindowPosition(int positionID)
    {
        // Maps 0 to Down, 1 to Up and 2 to Center. Any other ID falls back to Down.
        switch (positionID)
        {
            case 0:
                _absoluteStoryWindowPosition = AbsoluteStoryWindowPosition.Down;
                break;
            case 1:
                _absoluteStoryWindowPosition = AbsoluteStoryWindowPosition.Up;
                break;
            case 2:
                _absoluteStoryWindowPosition = AbsoluteStoryWindowPosition.Center;
                break;
            default:
                _absoluteStoryWindowPosition = AbsoluteStoryWindowPosition.Down;
                break;
        }
    }

    /// <summary>
    /// 转换对应的位置
    /// </summary>
    public void MoveWindowPosition()
    {
        // Fixed modes use local offsets of plus or minus 174 or the centre. Otherwise the window
        // follows the player's screen height.
        if (_run)
        {
            if (_isUseAbsolutePosition)
            {
                switch (_absoluteStoryWindowPosition)
                {
                    case AbsoluteStoryWindowPosition.Down:
                        transform.localPosition = new Vector3(0, -174, 0);
                        break;
                    case AbsoluteStoryWindowPosition.Up:
                        transform.localPosition = new Vector3(0, 174, 0);
                        break;
                    case AbsoluteStoryWindowPosition.Center:
                        transform.localPosition = new Vector3(0, 0, 0);
                        break;
                }
            }
            else
            {
                SetAutoIntelligentPosition();
            }
        }
    }

    public void WindowShow()
    {
        // storySystemActive is true from the start of opening until the closing tween ends.
        storySystemActive = true;
        skipImageGroup[0].fillAmount = 0;
        skipImageGroup[1].fillAmount = 0;
        MoveWindowPosition();
        Singleton<UIBasicScript>.Instance.UI_CanvasShowBattle(false);
        try
        {
            // This removes any animated portrait left from the previous dialogue before the window
            // opens.
            Destroy(faceImage.GetComponent<Animator>());
        }
        catch
        {
        }
        faceImage.gameObject.SetActive(false);
        text.text = "";
        characterName.text = "    ";
        text.gameObject.SetActive(true);
        characterName.gameObject.SetActive(true);
        // The empty helper object is tweened in x from 0 to 800 over 0.5 seconds. On each update
        // its x becomes the window width, with the height held at 300. The helper is destroyed
        // when the tween completes.
        var sizeObject = new GameObject();
        sizeObject.transform.position = Vector3.zero;
        sizeObject.transform.DOMoveX(800, 0.5f).OnUpdate(() => this.gameObject.GetComponent<RectTransform>().sizeDelta =
            new Vector2(sizeObject.transform.position.x, 300)).OnComplete(() =>
            {
                Destroy(sizeObject);
                faceImage.gameObject.SetActive(true);
                // _open is set only after the opening animation, so input is ignored while the
                // window grows. The prepared first line then plays at once.
                _open = true;
                FirstTextShow();
            });
    }

    public UnityAction skipEvent;


    //添加一个跳转事件,GroundSystem
    public UnityAction skipStory;


    //完成剧情一瞬间，会有剧情发展，直接使用事件切片。
    public UnityAction OnCompleteFunction;

    /// <summary>
    /// 下一句剧情播放事件
    /// </summary>
    public void TheNextText()
    {
        _showText = null;
        // The queued next line becomes the current one. If nothing is queued, the open window
        // closes instead.
        _showText = _nextText;
        if (_showText != null)
        {
            _showText?.Invoke();
        }
        else if (_open)
        {
            WindowHide();
        }
    }

    //准备播放的事件
    [Header("下一句要显示的话的事件")]
    private UnityAction _showText;

    //这个窗口直接播放出来的事件。
    private void FirstTextShow()
    {
        // Plays the callback stored by SetPrepareShowText once the opening tween ends.
        _showText?.Invoke();
    }

    [Header("下一句准备要显示的事件")]
    private UnityAction _nextText;

    #region 下一句话的准备事件
    /// <summary>
    /// 设置准备的事件
    /// </summary>
    /// <param name="unityAction"></param>
    public void SetPrepareShowText(UnityAction unityAction)
    {
        // The callback is replaced rather than added to, so only one first line is pending at a
        // time. Passing null clears it.
        _showText = null;
        _showText += unityAction;
    }


    /// <summary>
    /// 设置准备的事件
    /// </summary>
    /// <param name="unityAction"></param>
    public void SetReadyText(UnityAction unityAction)
    {
        _nextText = null;
        // This also replaces rather than adds, so each line queues at most one follower. Passing
        // null makes the next advance close the window.
        _nextText += unityAction;
    }
    #endregion

    //关闭窗口，播放一个消失掉的动画。
    public void WindowHide()
    {
        // _open is cleared before the closing tween so input stops right away.
        _open = false;
        try
        {
            Destroy(faceImage.GetComponent<Animator>());
        }
        catch { }
        faceImage.gameObject.SetActive(false);
        text.gameObject.SetActive(false);
        characterName.gameObject.SetActive(false);
        characterName.text = "xx";
        var sizeObject = new GameObject();
        sizeObject.transform.position = new Vector3(800, 0, 0);
        // Closing reverses the opening: the width goes from 800 to 0 linearly over 0.25 seconds.
        sizeObject.transform.DOMoveX(0, 0.25f).SetEase(Ease.Linear).OnUpdate(() => this.gameObject.GetComponent<RectTransform>().sizeDelta =
            new Vector2(sizeObject.transform.position.x, 300)).OnComplete(() =>
            {
                Singleton<UIBasicScript>.Instance.UI_CanvasShowBattle(true);
                // The completion handlers run once and the field is then cleared, so a subscriber
                // only reacts to the next closing of the window.
                OnCompleteFunction?.Invoke();
                OnCompleteFunction = null;
                // Cleared only after the closing tween and the completion handlers have run.
                storySystemActive = false;
                Destroy(sizeObject);
            });
    }

    public bool storySystemActive;


    /// <summary>
    /// 设置智能跟随位置的机制
    /// </summary>
    public void SetAutoIntelligentPosition()
    {
        try
        {
            // The target's screen position in pixels decides the placement. If the y is above 334,
            // the window goes down to -174; if it is below 220, it goes up to 174. Between those
            // values the window stays where it is. A missing target or camera throws and is logged
            // through the catch.
            var targetCharacterLocalPosition = Camera.main.WorldToScreenPoint(_triggerGameObjectPosition.transform.position);    //获取角色的位置
            if (!_isUseAbsolutePosition && _run)
            {
                if (targetCharacterLocalPosition.y > 334)
                {
                    transform.localPosition = new Vector3(0, -174, 0);
                }
                else if (targetCharacterLocalPosition.y < 220)
                {
                    transform.localPosition = new Vector3(0, 174, 0);
                }
            }
            print(Camera.main.WorldToScreenPoint(_triggerGameObjectPosition.transform.position));
        }
        catch
        {
            Debug.LogError("需要一个目标");
        }
    }

    /// <summary>
    /// 配置窗口震动的坐标
    /// </summary>
    private Vector3 shakePosition = Vector3.zero;

    /// <summary>
    /// 设置角色的音色
    /// </summary>
    /// <param name="soundID"></param>
    public void SetCharacterSound(int soundID)
    {
        // soundID must be a valid index into _characterSound.
        animSoundWriter.SetSounds = _characterSound[soundID].characterSound;
        animSoundWriter.PlaySound();
    }

    /// <summary>
    /// 设置字体的大小，纯代码设置
    /// </summary>
    /// <param name="size"></param>
    public void SetFontSize(int size)
    {
        _fontSize = size;
        // The stored size is doubled on the text, so a size of 16 gives a TextMeshPro font size of
        // 32.
        text.fontSize = _fontSize * 2;
    }

    public void SkipEvent()
    {
        skipEvent();
    }

    //设置窗口的震动
    #region 窗口的震动事件

    [Header("窗口震动坐标")]
    private Vector3 originalPosition;
    /// <summary>
    /// 开启窗口震动
    /// </summary>
    public void StartShake()
    {
        if (_run)
        {
            // The shake centres on where the placement code last put the window.
            originalPosition = transform.position;
            ShakeWindows();
        }
    }

    /// <summary>
    /// 窗口震动方法
    /// </summary>
    private void ShakeWindows()
    {
        // With integer arguments the upper bound is exclusive, so each axis moves by a whole
        // number from -3 to 2.
        shakePosition = new Vector3(UnityEngine.Random.RandomRange(-3, 3), UnityEngine.Random.RandomRange(-3, 3), 0);
        transform.position = originalPosition + shakePosition;
        // ShakeWindows reschedules itself every 0.05 seconds until StopShake cancels it.
        Invoke("ShakeWindows", 0.05f);
    }

    /// <summary>
    /// 窗口结束震动事件
    /// </summary>
    public void StopShake()
    {
        CancelInvoke("ShakeWindows");
        if (_run)
        {
            // Puts the window back at the spot read in StartShake.
            transform.position = originalPosition;
        }
    }

    #endregion

    /// <summary>
    /// 标准的文字播放方法
    /// </summary>
    public void TextShow()
    {
        text.text = "";
        // The order matters. Narration layout, position and font size are set first. Then come the
        // portrait, name and escaped text, and the typewriter starts with the arrow hidden.
        NarrationModeCheck();

        SetAbsoluteStoryWindowPosition(storyTextSystemValue.absoluteStoryWindowPosition);
        MoveWindowPosition();
        SetFontSize((int)storyTextSystemValue.fontSize);
        // If the chosen portrait prefab has no Animator, its Image sprite is copied and any
        // leftover Animator is removed. Otherwise an Animator is added to the face image and given
        // the prefab's controller.
        if (_headImage[storyTextSystemValue.faceImageCharacterID]._headImage[storyTextSystemValue.faceImageID].GetComponent<Animator>() == null)
        {
            try
            {
                Destroy(faceImage.GetComponent<Animator>());
            }
            catch
            {
            }
            faceImage.sprite = _headImage[storyTextSystemValue.faceImageCharacterID]._headImage[storyTextSystemValue.faceImageID].GetComponent<Image>().sprite;
        }
        else
        {
            faceImage.gameObject.AddComponent<Animator>();
            faceImage.GetComponent<Animator>().runtimeAnimatorController = _headImage[storyTextSystemValue.faceImageCharacterID]._headImage[storyTextSystemValue.faceImageID].GetComponent<Animator>().runtimeAnimatorController;
        }
        // nameID and textID index the name and text lists of the loaded text object and must be in
        // range.
        characterName.text = _storyTextScriptableObject.characterName[storyTextSystemValue.nameID];

        // The raw line is passed through the escape-character database before it reaches the
        // typewriter.
        string _text = Singleton<EscapeCharacterDataBase>.Instance.EscapeCharacter(_storyTextScriptableObject.storyText[storyTextSystemValue.textID]);


        textAnimatorPlayer.ShowText(_text);
        textAnimatorPlayer.StartShowingText(true);
        // The arrow stays hidden until TextShowed reports that the typewriter has finished.
        _arrowObject.SetActive(false);
    }

    /// <summary>
    /// 解析旁白模式，旁白模式启动会有很大不一样。
    /// </summary>
    private void NarrationModeCheck()
    {
        // Narration hides the frame line, portrait and name, and shifts the text to x 75. Normal
        // mode shows all three with the text at x 145.
        if (_isUseNarration)
        {
            backgroundImageLine.gameObject.SetActive(false);
            faceImage.gameObject.SetActive(false);
            text.transform.localPosition = new Vector3(75, text.transform.localPosition.y, text.transform.localPosition.z);
            characterName.gameObject.SetActive(false);
        }
        else if (!_isUseNarration)
        {
            backgroundImageLine.gameObject.SetActive(true);
            faceImage.gameObject.SetActive(true);
            text.transform.localPosition = new Vector3(145, text.transform.localPosition.y, text.transform.localPosition.z);
            characterName.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 文字播放方法
    /// </summary>
    public void TextShow(int textId)
    {
        // This shows name entry 0 and a fixed marked-up sample string through the typewriter.
        characterName.text = _storyTextScriptableObject.characterName[0];
        text.text = "";
        textAnimatorPlayer.ShowText("There are different types of typewriters, for example “<color=red>By Character</color>” which <speed=99><shake a=1>shows one letter</shake> after the other, {size}<speed=.099>or “By Word” {/size}<speed=1>which progresses text word after word.");
        textAnimatorPlayer.StartShowingText(true);
        _arrowObject.SetActive(false);
    }

    /// <summary>
    /// 直接文字播放方法
    /// </summary>
    public void TextShow(string text)
    {
        textAnimatorPlayer.ShowText(text);
    }

    /// <summary>
    /// 文字播放完毕后，非自动模式下显示箭头
    /// </summary>
    public void TextShowed()
    {
        // In auto mode the arrow stays hidden, so an attack press does not advance the dialogue.
        if (!storyTextSystemValue.autoText)
        {
            _arrowObject.SetActive(true);
        }

        print("字打完了");
    }

    /// <summary>
    /// 强制播放完毕现在的文字显示
    /// </summary>
    public void FastShowText()
    {
        // Jumps the typewriter to the end of the current line. This in turn raises the finished
        // event that shows the arrow.
        textAnimatorPlayer.SkipTypewriter();
    }

    /// <summary>
    /// 读取文本
    /// </summary>
    /// <param name="path"></param>
    /// <param name="storyTextSO"></param>
    public void LoadTextFile(string path, StoryTextScriptableObject storyTextSO)
    {
        // The path is first mapped to the current language. The TextAsset is loaded from
        // Resources, and if none is found the cast yields null and reading its text throws.
        // storyText is cleared first. JsonUtility.FromJsonOverwrite only replaces fields that are
        // present in the JSON, so other fields keep their values.
        path = Singleton<InitializationScenesScript>.Instance.LanguagePath(path);
        TextAsset _textAsset = Resources.Load(path) as TextAsset;
        storyTextSO.storyText.Clear();
        JsonUtility.FromJsonOverwrite(_textAsset.text, storyTextSO);    //修改SO上面的值
    }

    //脚本是否已经启动
    private bool _run;

    //窗口是否开启
    private bool _open;

    /// <summary>
    /// 是否使用旁白模式
    /// </summary>
    [Header("旁白模式")]
    public bool _isUseNarration;

    /// <summary>
    /// 时间轴参数
    /// </summary>
    private float _skipTime;

    /// <summary>
    /// 主要剧情故事的设置参数
    /// </summary>
    public StoryTextSystemValue storyTextSystemValue;

    /// <summary>
    /// 跳转剧情的时间图
    /// </summary>
    public Image[] skipImageGroup;
}
