/*
 * Plays a typewriter reveal on a Text or TextMeshProUGUI on the same object. Awake picks the
 * component and adds a child cache Text. TextType starts a linear DOTween DOText tween on that
 * cache, and each frame Update copies the cache's partly revealed string into the visible label
 * until its length reaches allText's. TextClear empties label, cache and allText.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SolratroToolsTextType : MonoBehaviour
{
    [SerializeField]
    private Text text;
    [SerializeField]
    private TextMeshProUGUI textMeshPro;
    [SerializeField]
    private SolratroToolsTextMode solratroToolsTextMode;
    private string typeInformation;
    [SerializeField]
    private bool isType = false;
    private Text cacheText;
    private string allText;

    void Awake()
    {
        SolratroAddComponent();
        AddCacheText();
    }


    /// <summary>
    /// GetComponent returns null instead of throwing when a component is absent, so the mode ends
    /// as Text unless a TextMeshProUGUI is found. TextCheckNull calls this again to retry
    /// detection.
    /// </summary>
    private void SolratroAddComponent()
    {
        try
        {
            text = GetComponent<Text>();
            solratroToolsTextMode = SolratroToolsTextMode.Text;
        }
        catch
        {
            solratroToolsTextMode = SolratroToolsTextMode.TextMeshPro;
        }
        try
        {
            textMeshPro = GetComponent<TextMeshProUGUI>();
            if (textMeshPro != null)
                solratroToolsTextMode = SolratroToolsTextMode.TextMeshPro;
        }
        catch
        {
            solratroToolsTextMode = SolratroToolsTextMode.Text;
        }
    }

    /// <summary>
    /// 添加垫图文本
    /// </summary>
    private void AddCacheText()
    {
        // The cache child holds the string DOText animates; the visible label only copies from it.
        GameObject cacheObj = new GameObject(transform.name + "");
        cacheObj.transform.parent = transform;
        cacheText = cacheObj.AddComponent<Text>();

    }
    // Update is called once per frame
    void Update()
    {
        Typeing();
    }

    /// <summary>
    /// 文字输出
    /// </summary>
    private void Typeing()
    {
        if (isType == true)
        {
            switch (solratroToolsTextMode)
            {
                case SolratroToolsTextMode.Text:
                    TextTypeMode();
                    break;
                case SolratroToolsTextMode.TextMeshPro:
                    TextMeshTypeMode();
                    break;
                default:
                    break;
            }

        }
    }

    /// <summary>
    /// Text组件模式输出
    /// </summary>
    private void TextTypeMode()
    {
        // Ends on length alone: once the copied string is as long as allText, isType clears and
        // Update stops copying.
        if (text.text.Length < allText.Length)
            text.text = cacheText.text;
        else
            isType = false;
    }

    /// <summary>
    /// TextMeshPro组件模式输出方法
    /// </summary>
    private void TextMeshTypeMode()
    {
        if (textMeshPro.text.Length < allText.Length)
            textMeshPro.text = cacheText.text;
        else
            isType = false;
    }

    /// <summary>
    /// 自定义输出方法
    /// </summary>
    /// <param name="typeText"></param>
    /// <param name="typeTime"></param>
    public void TextType(string typeText, float typeTime, bool isClear)
    {
        // Clearing empties label and cache and replaces allText. Otherwise typeText is appended,
        // and a null allText counts as empty in string concatenation.
        if (isClear == true)
        {
            switch (solratroToolsTextMode)
            {
                case SolratroToolsTextMode.Text:
                    text.text = "";
                    break;
                case SolratroToolsTextMode.TextMeshPro:
                    textMeshPro.text = "";
                    break;
                default:
                    break;
            }
            allText = typeText;
            cacheText.text = "";
        }
        else
        {
            allText = allText + typeText;
        }

        // Kills any running tween first so two typings never write to the cache together. The
        // cache is tweened to allText, so text typed earlier stays in front of the appended text.
        cacheText.DOKill();
        // The duration covers only the new characters: typeTime 0.05 with 20 characters gives 1
        // second, or 0.5 when LanguageTypeSpeed is true. SetUpdate(true) keeps the tween running
        // while Time.timeScale is 0.
        cacheText.DOText(allText, typeTime * typeText.Length / (LanguageTypeSpeed()==true?2:1)).SetEase(Ease.Linear).SetUpdate(true);
        isType = true;
    }

    /// <summary>
    /// 如果是日语，就将TextType速度减半
    /// </summary>
    /// <returns></returns>
    private bool LanguageTypeSpeed()
    {
        if (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 文本清空
    /// </summary>
    public void TextClear()
    {
        if (TextCheckNull())
        {
            switch (solratroToolsTextMode)
            {
                case SolratroToolsTextMode.Text:
                    text.text = "";
                    break;
                case SolratroToolsTextMode.TextMeshPro:
                    textMeshPro.text = "";
                    break;
                default:
                    break;
            }
            // A zero-length tween sets the cache to empty, and allText is reset so a later append
            // starts from nothing.
            cacheText.DOText("", 0).SetUpdate(true);
            allText = "";
        }
    }

    /// <summary>
    /// 检查文本是否为空，避免可能引发的空指针
    /// </summary>
    /// <returns>为空时返回false</returns>
    public bool TextCheckNull()
    {
        // When the current mode's component is missing, detection runs again and false is
        // returned, so the caller skips this time and a later call can succeed.
        if ((solratroToolsTextMode == SolratroToolsTextMode.Text && text == null) || (solratroToolsTextMode == SolratroToolsTextMode.TextMeshPro && textMeshPro == null))
        {
            SolratroAddComponent();
            return false;
        }
        return true;
    }
}
