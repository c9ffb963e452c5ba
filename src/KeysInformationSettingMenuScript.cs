/*
 * Fills one TextMesh Pro text at Start with rich-text key sprites from the "Key2" and "Key" sprite
 * assets, each group followed by a Chinese caption for moving the cursor, confirm, return,
 * previous page or next page.
 */
using UnityEngine;
using TMPro;

public class KeysInformationSettingMenuScript : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI textMesh;

    void Start()
    {
        // The text is built only once, so later changes to the captions or sprites show only after
        // Start runs again.
        textMesh.text = "<sprite=\"Key2\" name=\"W\">" +
                        "<sprite=\"Key2\" name=\"A\">" +
                        "<sprite=\"Key2\" name=\"S\">" +
                        "<sprite=\"Key2\" name=\"D\">" +
                        "<sprite=\"Key2\" name=\"Up\">" +
                        "<sprite=\"Key2\" name=\"Down\">" +
                        "<sprite=\"Key2\" name=\"Left\">" +
                        "<sprite=\"Key2\" name=\"Right\">" +
                        CH_TextInformation(0) +
                        "<sprite=\"Key\" name=\"Enter\" > " +
                        CH_TextInformation(1) +
                        "<sprite=\"Key\" name=\"Esc\" > " +
                        CH_TextInformation(2) +
                        "<sprite=\"Key2\" name=\"Q\">" +
                        CH_TextInformation(3) +
                        "<sprite=\"Key2\" name=\"E\">" +
                        CH_TextInformation(4);
    }

    /// <summary>
    /// Captions are picked by index in the order Start joins them; any index outside 0 to 4 yields
    /// an empty string and adds nothing.
    /// </summary>
    private string CH_TextInformation(int index)
    {
        switch (index)
        {
            case 0:
                return " 移动光标 ";
            case 1:
                return "确认 ";
            case 2:
                return "返回 ";
            case 3:
                return " 上一页 ";
            case 4:
                return " 下一页";
            default:
                return "";
        }
    }
}
