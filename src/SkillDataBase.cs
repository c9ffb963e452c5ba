/*
 * Loads one chapter's skill text into slot 0 of skillInformationTextScriptableObjects and looks
 * entries up by ID. Start loads first, then looks up entry "003", whose text SkillInformationText
 * prints.
 */
using UnityEngine;

public class SkillDataBase : Singleton<SkillDataBase>
{
    public SkillInformationTextScriptableObject[] skillInformationTextScriptableObjects;
    public int chapterNumber;

    private void Start()
    {
        SkillInformationLoad();
        SkillInformationText("003");
    }

    private void Update()
    {
    }

    /// <summary>
    /// 技巧信息加载 分类
    /// </summary>
    private void SkillInformationLoad()
    {
        LoadChapter_0Data();
    }

    // 加载第0章节的数据
    private void LoadChapter_0Data()
    {
        // 加载对象
        skillInformationTextScriptableObjects[0] =
            Resources.Load("Scriptable/Item/Skill/Chapter_" + chapterNumber.ToString() +
                           "/SkillInformationTextScriptableObject_0") as SkillInformationTextScriptableObject;
        
        
        // 加载Json
        TextAsset textAsset = Resources.Load(Singleton<InitializationScenesScript>.Instance.LanguagePath("Scriptable/Item/Skill/Chapter_" +
                                chapterNumber.ToString() + "/Chapter_0_Information_0_")) as TextAsset;
        // 清空掉数据
        skillInformationTextScriptableObjects[0].skillTextInformation.Clear();
        // The asset path follows chapterNumber, so 0 gives
        // Scriptable/Item/Skill/Chapter_0/SkillInformationTextScriptableObject_0. The text list is
        // emptied before the language-specific JSON overwrites the asset's fields in place.
        JsonUtility.FromJsonOverwrite(textAsset.text, skillInformationTextScriptableObjects[0]);
    }
    

    public string SkillInformationText(string _indexID)
    {
        // 返回小于100时的
        if (int.Parse(_indexID) < 100)
        {
            // Only IDs below 100 are searched, and int.Parse throws on a non-numeric ID.
            // skillTextID and skillTextInformation are parallel lists matched by exact string, so
            // "003" finds "003" but not "3". An unmatched ID returns null.
            for (int x = 0; x < skillInformationTextScriptableObjects[0].skillTextID.Count; x++)
            {
                if (_indexID == skillInformationTextScriptableObjects[0].skillTextID[x])
                {
                    string text = Singleton<EscapeCharacterDataBase>.Instance.EscapeCharacter(skillInformationTextScriptableObjects[0].skillTextInformation[x]);
                    print(text);
                    return text;
                }
            }
        }

        return null;
    }
}
