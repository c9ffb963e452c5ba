/*
 * Draws an outline or drop shadow behind a UI label by stacking child copies of it. In STROKE mode
 * there are eight copies offset by borderSize around a centred front copy; in PolarStereographic
 * mode there is one offset copy plus the front copy. Start makes sure the host has a Text or
 * TextMeshProUGUI, builds the copies, sizes the border from the font and places them. Each frame,
 * Update pulls text, size, font, colour, spacing, alpha, box size, alignment and border from the
 * host onto the copies, mostly only when a copy no longer matches. The front copy sits at index
 * TextLoopSize(), with the offset copies below it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SolratroToolsTextEffect : MonoBehaviour
{
    private Text text;
    private TextMeshProUGUI textMeshPro;
    /// <summary>
    /// Copies are indexed 0 to TextLoopSize(). Nine slots fit the eight STROKE offsets plus the
    /// front copy; slots the active mode doesn't use stay null, and only the array for the chosen
    /// component family is filled.
    /// </summary>
    private Text[] tarText = new Text[9];
    private TextMeshProUGUI[] tarTextMeshPro = new TextMeshProUGUI[9];

    /// <summary>
    /// Chooses whether host and copies use legacy Text or TextMeshProUGUI; the fields for the other
    /// family stay null.
    /// </summary>
    [SerializeField]
    private SolratroToolsTextMode textEffect;
    /// <summary>
    /// Chooses stroke or shadow layout. TextLoopSize() reads it on every call, so it sets how many
    /// copies each loop touches.
    /// </summary>
    [SerializeField]
    private SolratroToolsTextEffectMode solratroToolsTextEffect;

    /// <summary>
    /// Colour of the offset copies. UpdateColor multiplies its alpha by the host alpha, and
    /// UpdateAlpha rewrites its alpha to the host's.
    /// </summary>
    [SerializeField]
    private Color color = new Color(0, 0, 0, 1);

    /// <summary>
    /// Offset of each copy in local units. When autoBorder is on, CreateTexts overwrites the
    /// Inspector value from the font size.
    /// </summary>
    [Range(0, 10)]
    [SerializeField]
    private int borderSize = 1;
    /// <summary>
    /// Last border applied by UpdateBorderSize. Starting at -1 forces the first call to place every
    /// copy; after that, copies move only when borderSize changes.
    /// </summary>
    private int _bsize = -1;

    [SerializeField]
    private bool autoBorder = true;

    private GameObject[] obj = new GameObject[9];

    private RectTransform[] rt = new RectTransform[9];

    private RectTransform rectTransform;

    private void Awake()
    {

    }

    // Start is called before the first frame update
    void Start()
    {
        Initialization();
    }

    private void Initialization()
    {
        rectTransform = GetComponent<RectTransform>();
        // A host component added here is fully transparent white, so it draws nothing itself, and
        // the front copy, which takes the host colour, starts transparent too.
        if (textEffect == SolratroToolsTextMode.Text)
        {
            if (GetComponent<Text>() == null)
            {
                gameObject.AddComponent<Text>().color = new Color(1, 1, 1, 0);
            }

            text = GetComponent<Text>();

        }
        else if (textEffect == SolratroToolsTextMode.TextMeshPro)
        {
            if (GetComponent<TextMeshProUGUI>() == null)
            {
                gameObject.AddComponent<TextMeshProUGUI>().color = new Color(1, 1, 1, 0);
            }

            textMeshPro = GetComponent<TextMeshProUGUI>();

        }

        // Copies read the host's font and size, so the host component must exist before this call.
        CreateTexts();
    }


    /// <summary>
    /// 从TextEffect中获取循环次数，基本上是获取额外生成几个文本组件，避免循环长度超出索引而造成问题。
    /// </summary>
    /// <returns></returns>
    private int TextLoopSize()
    {
        // Eight extra copies for the ring of STROKE offsets, one for the single shadow, none
        // otherwise; callers add one for the front copy.
        if (solratroToolsTextEffect == SolratroToolsTextEffectMode.STROKE)
        {
            return 8;
        }
        else if (solratroToolsTextEffect == SolratroToolsTextEffectMode.PolarStereographic)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// 根据效果创造缓存文本
    /// </summary>
    private void CreateTexts()
    {
        // Runs TextLoopSize()+1 times, e.g. nine objects in STROKE mode and two in
        // PolarStereographic. Creating the front copy last makes it the last of these siblings, so
        // UI drawing puts it above the offset copies.
        for (int i = 0; i < TextLoopSize() + 1; i++)
        {
            obj[i] = new GameObject(transform.name + i.ToString());
            // Assigning the parent keeps the world transform, so the scale is reset to 1 right
            // after to line up with the host.
            obj[i].transform.parent = transform;
            obj[i].transform.localScale = new Vector3(1, 1, 1);
            obj[i].layer = gameObject.layer;
            CreateText(obj[i], textEffect, i);
            // Adding the UI component in CreateText also gave the object a RectTransform, which is
            // cached here for UpdateSizeDelta.
            rt[i] = obj[i].GetComponent<RectTransform>();
        }
        if (autoBorder)
        {
            if (textEffect == SolratroToolsTextMode.Text)
            {
                // Border scales with font size using integer division: fontSize 32 gives 2, and
                // anything under 32 gives 1, so the copies never stack on one spot.
                borderSize = text.fontSize < 16 ? 1 : text.fontSize / 16;
            }
            else if (textEffect == SolratroToolsTextMode.TextMeshPro)
            {
                borderSize = textMeshPro.fontSize < 16 ? 1 : (int)textMeshPro.fontSize / 16;
            }

        }

        // Places the copies for the first time, since _bsize is still -1.
        UpdateBorderSize();
    }

    /// <summary>
    /// Adds one copy's component and takes font and size from the host. It gives the copy the
    /// effect colour, except the front copy (id equal to TextLoopSize()), which takes the host
    /// colour. It also copies the host box size so wrapping and alignment line up.
    /// </summary>
    private void CreateText(GameObject obj, SolratroToolsTextMode solratroToolsTextMode, int id)
    {
        if (solratroToolsTextMode == SolratroToolsTextMode.Text)
        {
            obj.AddComponent<Text>();
            tarText[id] = obj.GetComponent<Text>();
            tarText[id].color = color;
            tarText[id].font = text.font;
            tarText[id].fontSize = text.fontSize;
            if (id == TextLoopSize())
            {
                tarText[id].color = GetComponent<Text>().color;
            }
        }
        else if (solratroToolsTextMode == SolratroToolsTextMode.TextMeshPro)
        {
            obj.AddComponent<TextMeshProUGUI>();
            tarTextMeshPro[id] = obj.GetComponent<TextMeshProUGUI>();
            tarTextMeshPro[id].color = color;
            tarTextMeshPro[id].font = textMeshPro.font;
            tarTextMeshPro[id].fontSize = textMeshPro.fontSize;
            // Word wrapping is copied only here, not in Update, so later changes on the host are
            // not followed.
            tarTextMeshPro[id].enableWordWrapping = textMeshPro.enableWordWrapping;
            if (id == TextLoopSize())
            {
                tarTextMeshPro[id].color = GetComponent<TextMeshProUGUI>().color;
            }
        }
        obj.GetComponent<RectTransform>().sizeDelta = gameObject.GetComponent<RectTransform>().sizeDelta;
    }




    // Update is called once per frame
    void Update()
    {
        // Runs every frame. Most steps compare one copy with the host and then rewrite all copies,
        // so a change made straight to another copy stays until the compared copy also differs.
        UpdateText();

        UpdateSize();

        UpdateFont();

        UpdateColor();

        UpdateBorderSize();

        UpdateCharact();

        UpdateAlpha();

        UpdateSizeDelta();

        UpdateAlignment();

        UpdateParagraph();
    }


    /// <summary>
    /// 从Text获取文本段落设置
    /// </summary>
    private void UpdateParagraph()
    {
        // Only the legacy Text path syncs alignment here; UpdateAlignment covers TextMeshPro.
        if (textEffect == SolratroToolsTextMode.Text)
        {
            if (tarText[TextLoopSize()].alignment != text.alignment)
                for (int i = 0; i < TextLoopSize() + 1; i++)
                {
                    tarText[i].alignment = text.alignment;
                }
        }
    }

    /// <summary>
    /// 从TextMeshPro获取对齐方式
    /// </summary>
    private void UpdateAlignment()
    {
        if (textEffect == SolratroToolsTextMode.TextMeshPro)
        {
            if (tarTextMeshPro[TextLoopSize()].alignment != textMeshPro.alignment)
                for (int i = 0; i < TextLoopSize() + 1; i++)
                {
                    tarTextMeshPro[i].alignment = textMeshPro.alignment;
                }
        }
    }

    /// <summary>
    /// 统一获取RectTransform大小
    /// </summary>
    private void UpdateSizeDelta()
    {
        // Checks the first copy rather than the front one. All copies are given the same size, so
        // one stands for all as long as none is resized elsewhere.
        if (rt[0].sizeDelta != this.rectTransform.sizeDelta)
        {
            for (int i = 0; i < TextLoopSize() + 1; i++)
            {
                rt[i].sizeDelta = rectTransform.sizeDelta;
            }
        }
    }

    /// <summary>
    /// 统一透明度刷新
    /// </summary>
    private void UpdateAlpha()
    {
        if (textEffect == SolratroToolsTextMode.Text)
        {
            // Runs only when the front copy's alpha drifts from the host's. The effect colour
            // keeps its RGB but takes the host alpha, and each copy keeps its own RGB with the
            // host alpha.
            if (tarText[TextLoopSize()].color.a != text.color.a)
            {
                color = new Color(color.r, color.g, color.b, text.color.a);
                for (int i = 0; i < TextLoopSize() + 1; i++)
                {
                    tarText[i].color = new Color(tarText[i].color.r, tarText[i].color.g, tarText[i].color.b, text.color.a);
                }
            }
        }
        if (textEffect == SolratroToolsTextMode.TextMeshPro)
        {
            if (tarTextMeshPro[TextLoopSize()].color.a != textMeshPro.color.a)
            {
                color = new Color(color.r, color.g, color.b, textMeshPro.color.a);
                for (int i = 0; i < TextLoopSize() + 1; i++)
                {
                    tarTextMeshPro[i].color = new Color(tarTextMeshPro[i].color.r, tarTextMeshPro[i].color.g, tarTextMeshPro[i].color.b, textMeshPro.color.a);
                }
            }
        }

    }

    /// <summary>
    /// 从TextMeshPro获取字距
    /// </summary>
    private void UpdateCharact()
    {
        if (textEffect == SolratroToolsTextMode.TextMeshPro)
        {
            // Character spacing is followed only for TextMeshPro; legacy Text has no
            // characterSpacing property.
            if (tarTextMeshPro[TextLoopSize()].characterSpacing != textMeshPro.characterSpacing)
                for (int i = 0; i < TextLoopSize() + 1; i++)
                {
                    tarTextMeshPro[i].characterSpacing = textMeshPro.characterSpacing;
                }
        }
    }


    /// <summary>
    /// 统一设置描边大小
    /// </summary>
    private void UpdateBorderSize()
    {
        // With borderSize 2, copy 0 sits at (2,-2). STROKE puts copies 1 to 7 on the other seven
        // points of the 3×3 grid around the centre and copy 8 at (0,0). PolarStereographic centres
        // copy 1 and returns, since slots 2 to 8 are empty in that mode.
        if (_bsize != borderSize)
        {
            _bsize = borderSize;
            obj[0].transform.localPosition = new Vector2(borderSize, -borderSize);
            if (solratroToolsTextEffect == SolratroToolsTextEffectMode.STROKE)
            {
                obj[1].transform.localPosition = new Vector2(0, -borderSize);

            }
            else if (solratroToolsTextEffect == SolratroToolsTextEffectMode.PolarStereographic)
            {
                obj[1].transform.localPosition = new Vector2(0, 0);
                return;
            }
            obj[2].transform.localPosition = new Vector2(borderSize, 0);
            obj[3].transform.localPosition = new Vector2(-borderSize, -borderSize);
            obj[4].transform.localPosition = new Vector2(borderSize, borderSize);
            obj[5].transform.localPosition = new Vector2(-borderSize, 0);
            obj[6].transform.localPosition = new Vector2(-borderSize, borderSize);
            obj[7].transform.localPosition = new Vector2(0, borderSize);
            obj[8].transform.localPosition = new Vector2(0, 0);
        }
    }

    /// <summary>
    /// 统一设置文本
    /// </summary>
    private void UpdateText()
    {
        // Copies the text only when the front copy's text differs, so an unchanged label costs one
        // string comparison per frame.
        if (textEffect == SolratroToolsTextMode.Text)
        {
            if (tarText[TextLoopSize()].text != text.text)
            {
                for (int i = 0; i < TextLoopSize() + 1; i++)
                {
                    tarText[i].text = text.text;
                }

            }
        }

        if (textEffect == SolratroToolsTextMode.TextMeshPro)
        {
            if (tarTextMeshPro[TextLoopSize()].text != textMeshPro.text)
            {
                for (int i = 0; i < TextLoopSize() + 1; i++)
                {
                    tarTextMeshPro[i].text = textMeshPro.text;
                    tarTextMeshPro[i].enabled = false;
                    tarTextMeshPro[i].enabled = true;

                }

            }
        }
    }


    /// <summary>
    /// 统一设置颜色
    /// </summary>
    private void UpdateColor()
    {
        if (textEffect == SolratroToolsTextMode.Text)
        {
            // Offset copies (indices below TextLoopSize()) get the effect RGB with alpha color.a
            // times host alpha, e.g. 0.8 × 0.5 = 0.4. The last offset copy stands for all of them
            // in this test.
            if (tarText[(TextLoopSize() - 1)].color != color || tarText[(TextLoopSize() - 1)].color.a != color.a * text.color.a)
            {
                for (int i = 0; i < TextLoopSize(); i++)
                {
                    tarText[i].color = new Color(color.r, color.g, color.b, color.a * text.color.a);
                }
            }

            // The front copy follows the host colour exactly, alpha included.
            if (tarText[TextLoopSize()].color != text.color)
                tarText[TextLoopSize()].color = text.color;

        }
        if (textEffect == SolratroToolsTextMode.TextMeshPro)
        {
            if (tarTextMeshPro[(TextLoopSize() - 1)].color != color || tarTextMeshPro[(TextLoopSize() - 1)].color.a != color.a * textMeshPro.color.a)
            {
                for (int i = 0; i < TextLoopSize(); i++)
                {
                    tarTextMeshPro[i].color = new Color(color.r, color.g, color.b, color.a * textMeshPro.color.a);
                }
            }

            if (tarTextMeshPro[TextLoopSize()].color != textMeshPro.color)
                tarTextMeshPro[TextLoopSize()].color = textMeshPro.color;
        }
    }

    /// <summary>
    /// 统一设置字体
    /// </summary>
    private void UpdateFont()
    {
        if (textEffect == SolratroToolsTextMode.Text)
        {
            if (tarText[TextLoopSize()].font != text.font)
                for (int i = 0; i < TextLoopSize() + 1; i++)
                {
                    tarText[i].font = text.font;
                }
        }
        if (textEffect == SolratroToolsTextMode.TextMeshPro)
        {
            if (tarTextMeshPro[TextLoopSize()].font != textMeshPro.font)
                for (int i = 0; i < TextLoopSize() + 1; i++)
                {
                    tarTextMeshPro[i].font = textMeshPro.font;
                }
        }
    }

    /// <summary>
    /// 统一设置大小
    /// </summary>
    private void UpdateSize()
    {
        if (textEffect == SolratroToolsTextMode.Text)
        {
            // Only fontSize is followed; the border worked out from the font in CreateTexts is not
            // recomputed when the size changes later.
            if (tarText[TextLoopSize()].fontSize != text.fontSize)
                for (int i = 0; i < TextLoopSize() + 1; i++)
                {
                    tarText[i].fontSize = text.fontSize;
                }
        }
        if (textEffect == SolratroToolsTextMode.TextMeshPro)
        {
            if (tarTextMeshPro[TextLoopSize()].fontSize != textMeshPro.fontSize)
                for (int i = 0; i < TextLoopSize() + 1; i++)
                {
                    tarTextMeshPro[i].fontSize = textMeshPro.fontSize;
                }
        }
    }

    /// <summary>
    /// 组件被禁用时清除所有描边文本
    /// </summary>
    private void OnDisable()
    {
        // Empties every copy rather than hiding it. Unused slots are null, so the call on them
        // throws and the empty catch moves on. On re-enable, UpdateText finds the front copy
        // differs from a non-empty host text and restores it.
        for (int i = 0; i < obj.Length; i++)
        {
            try
            {
                if (textEffect == SolratroToolsTextMode.Text)
                {
                    obj[i].GetComponent<Text>().text = "";
                }
                else if (textEffect == SolratroToolsTextMode.TextMeshPro)
                {
                    obj[i].GetComponent<TextMeshProUGUI>().text = "";
                }
            }
            catch
            {

            }
        }
    }
}
