/*
 * Looks up the localized description text of an item from its ID string, reading the language from
 * InitializationScenesScript's GameSetScriptableObject. EscapeCharacter is the entry point: it
 * sends IDs whose first character is '1' to GetItemGroup1. GetItemGroup1 maps the exact IDs
 * "1_001" to "1_010" to one method each. Each of those returns a title line, a line break and a
 * description for language 0 (Simplified Chinese) or 1 (English), and null for any other language.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class ItemInformationCharacterDataBase : Singleton<ItemInformationCharacterDataBase>
{
    /// <summary>
    /// Returns null for IDs of length 0 or 1 and for IDs not starting with '1'. A null ID throws
    /// inside the try, so the catch prints a message and null is returned; any other exception
    /// during the lookup, including one from the language singleton, is handled the same way.
    /// </summary>
    public string EscapeCharacter(string item_ID)
    {
        string item_Character = null;

        try
        {
            // Example: "1_003" has length 5 and starts with '1', so it goes to GetItemGroup1 and,
            // with Language 1, returns the English pocket-watch text; "2_001" passes the length
            // check but falls to null.
            if (item_ID.Length > 1)
            {
                if (item_ID[0] == '1') item_Character = this.GetItemGroup1(item_ID);
                else item_Character = null;
            }
        }
        catch
        {
            print("字有问题");
        }

        
        return item_Character;
    }

    /// <summary>
    /// Matches the whole ID, not just its prefix, so a '1' ID with no case, such as "1_011" or
    /// "1x", returns an empty string here rather than null; callers of EscapeCharacter can get
    /// either.
    /// </summary>
    private string GetItemGroup1(string item_ID)
    {
        string characterWords = "";

        switch (item_ID)
        {
            // Each case calls its own item method, so a new item needs both a case here and a
            // method holding its two language texts.
            case "1_001":
                characterWords = this.GetItem1_001();
                break;
            case "1_002":
                characterWords = this.GetItem1_002();
                break;
            case "1_003":
                characterWords = this.GetItem1_003();
                break;
            case "1_004":
                characterWords = this.GetItem1_004();
                break;
            case "1_005":
                characterWords = this.GetItem1_005();
                break;
            case "1_006":
                characterWords = this.GetItem1_006();
                break;
            case "1_007":
                characterWords = this.GetItem1_007();
                break;
            case "1_008":
                characterWords = this.GetItem1_008();
                break;
            case "1_009":
                characterWords = this.GetItem1_009();
                break;
            case "1_010":
                characterWords = this.GetItem1_010();
                break;
            default:
                break;
        }

        return characterWords;
    }

    /// <summary>
    /// Items 2 to 10 separate the title from the description with a carriage return and line feed,
    /// but this text uses only a line feed.
    /// </summary>
    private string GetItem1_001()
    {
        // The language is read on every call, so a change to the setting applies to the next
        // lookup.
        switch (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language)
        {
            //简体中文
            case 0: return "鱼类终结者\n一根由碳纤维打造、Foxcell公司出品的钓竿。上面甚至搭载了一个声纳！这下钓鱼佬可以真的永不空军了！";

            //英文
            case 1: return "Fish Terminator\nA carbon fiber fishing rod made by Foxcell.\nIt even features a sonar!";

            default: break;
        }
        // Reached only for languages other than 0 and 1; the same fallback closes each item method
        // below.
        return null;
    }

    private string GetItem1_002()
    {
        switch (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language)
        {
            //简体中文
            case 0: 
                return "多功能战术铲\r\n“你还在逐一准备锯子、铲子、匕首、螺丝刀和手电筒吗？一把Foxcell公司出品多功能战术铲就能帮你把那些全搞定！”看起来莫名眼熟。";
            
            //英文
            case 1: return "Multi-purpose Tactical Shovel\r\n\"Still packing a saw, a shovel, a dagger, a screwdriver and a flashlight one by one? One multi-purpose tactical shovel made by Foxcell does it all!\" It looks strangely familiar.";

            default: break;
        }
        return null;
    }

    private string GetItem1_003()
    {
        switch (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language)
        {
            //简体中文
            case 0:
                return "精致怀表\r\n一个上面有个微型指南针的，看起来就很贵的怀表。不过在我要去的地方，物品的贵贱不重要。";

            //英文
            case 1: return "Fine Pocket Watch\r\nA pocket watch with a tiny compass on it that looks very expensive. But where I am going, what a thing costs does not matter.";

            default: break;
        }
        return null;
    }

    private string GetItem1_004()
    {
        switch (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language)
        {
            //简体中文
            case 0:
                return "高科技净水器\r\n说是“高科技”，但是依然是靠蒸馏法来获取水份。如果给它供电的话，产水速度会更快一些。我没有把自己的尿液放到里面去的打算。";

            //英文
            case 1: return "High-tech Water Purifier\r\nIt is called \"high-tech\", but it still gets its water by distillation. With power it makes water faster. I have no plans to put my own urine in it.";

            default: break;
        }
        return null;
    }

    private string GetItem1_005()
    {
        switch (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language)
        {
            //简体中文
            case 0:
                return "高效率太阳能版\r\n有了这个，只要天气状况良好，很大一部分的电量需求就不用发愁了。";

            //英文
            case 1: return "High-efficiency Solar Panel\r\nWith this, as long as the weather is good, a large part of the power needs is taken care of.";

            default: break;
        }
        return null;
    }

    private string GetItem1_006()
    {
        switch (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language)
        {
            //简体中文
            case 0:
                return "大容量蓄电池\r\n在人类社会之外如何储存电能是个大问题，但是有了这个大容量电池就不是问题了！请注意不要用手去捏电池的正负极，或者把电池含在嘴巴里。";

            //英文
            case 1: return "High-capacity Battery\r\nStoring power away from human society is a big problem, but with this high-capacity battery it is not! Please do not pinch its terminals with your fingers or put the battery in your mouth.";

            default: break;
        }
        return null;
    }

    private string GetItem1_007()
    {
        switch (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language)
        {
            //简体中文
            case 0:
                return "仓鼠跑轮（发电用）\r\n“想要把你身上多余的脂肪变成更有用的东西么？既可以健身，又可以发电，为您介绍Foxcell公司出品的——仓鼠跑轮！（电能储存设备不包含）”";

            //英文
            case 1: return "Hamster Wheel (for Power)\r\n\"Want to turn your extra fat into something more useful? Keep fit and make power at once: the Hamster Wheel made by Foxcell! (Power storage not included)\"";

            default: break;
        }
        return null;
    }

    private string GetItem1_008()
    {
        switch (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language)
        {
            //简体中文
            case 0:
                return "旧学校泳装交换卡\r\n可以交换“莉莉穿过的旧学校泳装”的卡片。……我不知道这个世上为什么存在这种东西。究竟是什么样的变态会去使用这些卡片啊？";

            //英文
            case 1: return "Old School Swimsuit Exchange Card\r\nA card that can be exchanged for \"the old school swimsuit Lily wore\". ...I do not know why such a thing exists in this world. What kind of pervert would use these cards?";

            default: break;
        }
        return null;
    }

    private string GetItem1_009()
    {
        switch (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language)
        {
            //简体中文
            case 0:
                return "莉莉穿过的旧学校泳装\r\n我真心希望这个泳装没有真的被别人穿过。莉莉只是个虚拟角色对吧？……对吧？";

            //英文
            case 1: return "Old School Swimsuit Lily Wore\r\nI truly hope no one has really worn this swimsuit. Lily is only a virtual character, right? ...Right?";

            default: break;
        }
        return null;
    }

    /// <summary>
    /// The only item whose text is built at call time: both languages splice in the count that
    /// EscapeCharacterDataBase returns for the ticket tag.
    /// </summary>
    private string GetItem1_010()
    {
        switch (Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language)
        {
            //简体中文
            case 0:
                return "莉莉的虚拟演唱会门票\r\n从黄牛手里抢来的……黄牛票。目前手里有" + Singleton<EscapeCharacterDataBase>.Instance.EscapeCharacter("<Lily's_Virtual_Concert_Tickets>") + "张。";

            //英文
            case 1: return "Lily's Virtual Concert Ticket\r\nSnatched from a scalper... a scalped ticket. I have " + Singleton<EscapeCharacterDataBase>.Instance.EscapeCharacter("<Lily's_Virtual_Concert_Tickets>") + " of them now.";

            default: break;
        }
        return null;
    }


}
