/*
 * Drives a four-entry pause menu from cursor input polled each frame: entry 0 is a skill page, 1 a
 * weapon page, 2 an item page and 3 opens the settings window. Start registers a cursor rectangle
 * for every (entry, slot) pair in iconPosition, slot 0 being the top-level button; navigation
 * changes firstMenuNumber and secondMenuNumber, and IconMovePosition looks the pair up and tweens
 * the cursor there. Each time the menu is enabled it refreshes the heart display from the
 * character's HP, copies weapon HUD state from UI_WeaponGroupScript, returns to the top level and
 * refills the item slots. The item page shows eight slots as a window over ItemActionGroupSystem's
 * item list, bounded by itemIndexFirst and itemIndexLast.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class UI_Mode1MenuScript : UI_ModeBaseMenuScript
{
    /// <summary>
    /// firstObject holds the four top-level buttons; secondObject_1, _2 and _3 hold the 18 skill, 5
    /// weapon and 8 item slots registered as cursor targets, and menuList the three pages.
    /// </summary>
    [SerializeField]private GameObject[] firstObject, secondObject_1,secondObject_2,secondObject_3,menuList;
    /// <summary>
    /// Index 0 is drawn on unfocused top-level buttons, 1 on the focused one and 2 on an opened
    /// one.
    /// </summary>
    [SerializeField]private Sprite[] FirstMenuButtonSprite;
    [SerializeField] private Animator _heartIcon;
    [SerializeField]private UnityEngine.UI.Image _heartBar;
    
    [SerializeField] private UnityEngine.UI.Image mainWeaponImage;
    [SerializeField] private UnityEngine.UI.Image subWeaponImage;
    

    [SerializeField] private UnityEngine.UI.Image[] skillImage;
    [SerializeField] private Sprite defaultImage;
    [SerializeField]private int[] skillVaule;
    [SerializeField] private string[] skillItemID;
    
    [SerializeField] private UnityEngine.UI.Image[] itemImage;
    [SerializeField] private Sprite defaultItemImage;
    [SerializeField]private int[] itemVaule;
    [SerializeField] private string[] itemItemID;
    /// <summary>
    /// Indices into the item list of the first and last item shown in the eight item slots; paging
    /// moves this window.
    /// </summary>
    [SerializeField] private int itemIndexFirst,itemIndexLast;
    [SerializeField] private TextMeshProUGUI _itemInformationText;

    [SerializeField] private UnityEngine.UI.Image[] weaponImage;
    [SerializeField] private Sprite defaultWeaponImage;
    [SerializeField]private int[] weaponVaule;
    [SerializeField] private string[] weaponItemID;
    [SerializeField] private UnityEngine.UI.Image[] mainWeaponNumber;
    [SerializeField] private UnityEngine.UI.Image[] subWeaponNumber;
    [SerializeField] private GameObject _positiveInfinity;
    [SerializeField] private UnityEngine.UI.Image _mainWeaponBar;
    [SerializeField] private UnityEngine.UI.Image _subWeaponBar;
    [SerializeField] private WeaponInformationTextScriptableObject _weaponInformationTextScriptableObject;
    [SerializeField] private TextMeshProUGUI _textMeshProUGUI;
    [SerializeField] private int _weaponInformationIndex;
    
    
    [SerializeField] private TextMeshProUGUI _skillTextMeshProUGUI;

    private void Awake()
    {
    }

    void Start()
    {
        GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
        print("刷新分辨率");
        
        // Builds the iconPosition table once; Dictionary.Add throws on a repeated key, so these
        // must not run a second time.
        AddMenu1Position();
        AddMenu2Page1Position();
        AddMenu2Page2Position();
        AddMenu2Page3Position();
    }

    void Update()
    {
        // Cursor movement is handled before confirm and return, so a move and a confirm in the
        // same frame act on the moved cursor.
        PushMoveIconKey();
        PushEnterButton();
    }

    /// <summary>
    /// The first OnEnable runs before Start, while iconPosition is still empty; ReturnDefaultVaule
    /// only looks it up when secondMenuNumber is nonzero.
    /// </summary>
    private void OnEnable()
    {
        CheckHeartAnimator();
        CheckHeartBar();
        CheckWeaponImage();
        // Runs before GetItemVaule, so the item text written by the fill reads slot 0 and is
        // cleared.
        ReturnDefaultVaule();
        GetItemVaule();
    }

    /// <summary>
    /// Restores all 15 skill slots to the default sprite with zero value and no ID; the three
    /// arrays need at least 15 entries.
    /// </summary>
    private void RemoveAllSkillImage()
    {
        for (int i = 0; i < 15; i++)
        {
            skillImage[i].sprite = defaultImage;
            skillVaule[i] = 0;
            skillItemID[i] = null;
        }
    }

    /// <summary>
    /// Called when the cursor presses right from slot 4 or 8; if any shown item exists after the
    /// window, the cursor moves three left to slot 1 or 5 and the window restarts just past
    /// itemIndexLast. Example: window 0–9, right from slot 4, next shown item at 12: the cursor
    /// goes to 1, itemIndexFirst becomes 10 and GetItemNextVaule moves it on to 12.
    /// </summary>
    private void GetItemNextPage()
    {
        if (NextPageItemShowCheck())
        {
            secondMenuNumber -= 3;
            print(itemIndexFirst);
            itemIndexFirst = itemIndexLast + 1;
            print(itemIndexFirst);

            GetItemNextVaule();
        }
    }
    /// <summary>
    /// Counterpart of GetItemNextPage for left from slot 1 or 5: if a shown item exists before the
    /// window, the cursor moves to slot 4 or 8 and the window is rebuilt backwards, ending just
    /// before itemIndexFirst.
    /// </summary>
    private void GetItemLastPage()
    {
        if (LastPageItemShowCheck())
        {
            secondMenuNumber += 3;
            itemIndexLast = itemIndexFirst - 1;
            GetLastItemVaule();
        }
    }

    /// <summary>
    /// Scans forward from just after itemIndexLast to the end of the list; true as soon as one item
    /// passes GetItemShowCondition.
    /// </summary>
    private bool NextPageItemShowCheck()
    {
        for (int i = itemIndexLast + 1; i < 
                 Singleton<ItemActionGroupSystem>.Instance.
                     itemActionScriptableObject.item_Vaule.Length; 
             i++)
        {
            if (GetItemShowCondition(i))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Scans backward from just before itemIndexFirst down to index 0 for any shown item.
    /// </summary>
    private bool LastPageItemShowCheck()
    {
        for (int i = itemIndexFirst - 1; i >= 0; i--)
        {
            if (GetItemShowCondition(i))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// An item is listed only when its _isShowItem flag is set and its type is not Hide; index must
    /// lie within both arrays.
    /// </summary>
    private bool GetItemShowCondition(int index)
    {
        if (Singleton<ItemActionGroupSystem>.Instance.
                itemActionScriptableObject._isShowItem[index] 
            && 
            Singleton<ItemActionGroupSystem>.Instance.
                itemActionScriptableObject.item_Type[index] != ItemActionSOType.Hide)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Fills the slots in order starting at itemIndexFirst: each slot takes the next item that
    /// passes GetItemShowCondition, and itemIndexLast ends on the last item placed. Once the list
    /// is exhausted the remaining slots keep the default sprite. Example: with shown items at 0, 2
    /// and 3 and itemIndexFirst 0, slots 0–2 get items 0, 2 and 3, itemIndexLast becomes 3 and
    /// slots 3–7 stay empty.
    /// </summary>
    private void GetItemVaule()
    {
        ClearItemWindowsData();
        //前方是遍历总箱数，后方是道具列表数
        int boxNumber = 0,itemNumber = itemIndexFirst;
        for (boxNumber = 0; boxNumber < itemImage.Length; boxNumber++)
        {
            if (itemNumber < Singleton<ItemActionGroupSystem>.Instance.itemActionScriptableObject.item_Vaule.Length)
            {
                // The inner loop skips hidden items and breaks after placing one, leaving
                // itemNumber on the next candidate for the following slot.
                for (; itemNumber < Singleton<ItemActionGroupSystem>.Instance.itemActionScriptableObject.item_Vaule.Length; itemNumber++)
                {
               
            
                    if (GetItemShowCondition(itemNumber))
                    {
                        itemImage[boxNumber].sprite =
                            Singleton<ItemSpriteScriptableObjectManager>.Instance.GetSprite(
                                Singleton<ItemActionGroupSystem>.Instance.
                                    itemActionScriptableObject.item_ID[itemNumber],
                                Singleton<ItemActionGroupSystem>.Instance.
                                    itemActionScriptableObject.item_Vaule[itemNumber]);
                        itemItemID[boxNumber] =
                            Singleton<ItemActionGroupSystem>.Instance.
                                itemActionScriptableObject.item_ID[itemNumber];
                        itemIndexLast = itemNumber;
                        itemNumber++;
                        break;
                    }
                }
            }
            else
            {
                itemImage[boxNumber].sprite = defaultItemImage;
            }
        }
            
        ItemShowInformation();
    }
    /// <summary>
    /// Clears exactly eight slots, so itemImage and itemItemID need at least eight entries.
    /// </summary>
    private void ClearItemWindowsData()
    {
        for (int i = 0; i < 8; i++)
        {
            itemImage[i].sprite = defaultItemImage;
            itemItemID[i] = null;
        }
    }
    /// <summary>
    /// Same fill as GetItemVaule, except that itemIndexFirst is moved onto the first item actually
    /// placed, so hidden items skipped at the start fall outside the window.
    /// </summary>
    private void GetItemNextVaule()
    {
        ClearItemWindowsData();
        //前方是遍历总箱数，后方是道具列表数
        int boxNumber = 0,itemNumber = itemIndexFirst;
        print(itemNumber);
        for (boxNumber = 0; boxNumber < itemImage.Length; boxNumber++)
        {
            if (itemNumber < Singleton<ItemActionGroupSystem>.Instance.itemActionScriptableObject.item_Vaule.Length)
            {
                for (; itemNumber < Singleton<ItemActionGroupSystem>.Instance.itemActionScriptableObject.item_Vaule.Length; itemNumber++)
                {
               
            
                    if (GetItemShowCondition(itemNumber))
                    {
                        if (boxNumber == 0)
                        {
                            itemIndexFirst = itemNumber;
                        }
                        

                        itemImage[boxNumber].sprite =
                            Singleton<ItemSpriteScriptableObjectManager>.Instance.GetSprite(
                                Singleton<ItemActionGroupSystem>.Instance.
                                    itemActionScriptableObject.item_ID[itemNumber],
                                Singleton<ItemActionGroupSystem>.Instance.
                                    itemActionScriptableObject.item_Vaule[itemNumber]);
                        itemItemID[boxNumber] =
                            Singleton<ItemActionGroupSystem>.Instance.
                                itemActionScriptableObject.item_ID[itemNumber];
                        
                        itemIndexLast = itemNumber;
                        itemNumber++;
                        break;
                    }
                }
            }
            else
            {
                itemImage[boxNumber].sprite = defaultItemImage;
            }
        }
            
        ItemShowInformation();
    }
    /// <summary>
    /// Searches backward from itemIndexLast, collecting shown items from slot 7 down into temporary
    /// arrays; each placed item moves itemIndexFirst onto it, so after the search itemIndexFirst is
    /// the earliest item of the previous page. IconMovePosition, which the cursor handlers call
    /// right after paging, refills the slots forward from that itemIndexFirst through GetItemVaule.
    /// </summary>
    private void GetLastItemVaule()
    {
        ClearItemWindowsData();
        //前方是遍历总箱数，后方是道具列表数
        int boxNumber = 0,itemNumber = itemIndexLast;
        string[] itemObjectID = new string[8];
        Sprite[] itemObjectImage = new Sprite[8];
        for (boxNumber = 7; boxNumber >= 0; boxNumber--)
        {
            if (itemNumber >= 0)
            {
                for (; itemNumber >= 0; itemNumber--)
                {
                    if (GetItemShowCondition(itemNumber))
                    {
                        if (boxNumber == 7)
                        {
                            itemIndexLast = itemNumber;
                        }

                        print(itemNumber + "这是录入的道具编号");
                    
                        itemObjectImage[boxNumber] =
                            Singleton<ItemSpriteScriptableObjectManager>.Instance.GetSprite(
                                Singleton<ItemActionGroupSystem>.Instance.
                                    itemActionScriptableObject.item_ID[itemNumber],
                                Singleton<ItemActionGroupSystem>.Instance.
                                    itemActionScriptableObject.item_Vaule[itemNumber]);
                        itemObjectID[boxNumber] =
                            Singleton<ItemActionGroupSystem>.Instance.
                                itemActionScriptableObject.item_ID[itemNumber];
                        itemIndexFirst = itemNumber;
                        itemNumber--;
                        break;
                    }
                }

            }
            else
            {
                break;
            }
        }

        boxNumber++;
        itemIndexLast += boxNumber;
        for (int i=7 - boxNumber;i>=0;i--)
        {
            itemImage[i].sprite = itemObjectImage[7 - i];
            itemItemID[i] = itemObjectID[7 - i];
        }

        for (int i = boxNumber; i < 8; i++)
        {
            itemImage[i].sprite = defaultItemImage;
            itemItemID[i] = null;
        }
        ItemShowInformation();
    }
    /// <summary>
    /// Slot numbers run 1–8, so slot n shows the text for itemItemID[n-1]; at slot 0, the top
    /// level, the text is cleared. Example: the cursor on slot 3 reads itemItemID[2].
    /// </summary>
    private void ItemShowInformation()
    {
        if (secondMenuNumber != 0)
        { 
            _itemInformationText.text =
                Singleton<ItemInformationCharacterDataBase>.Instance.EscapeCharacter(itemItemID[secondMenuNumber - 1]);
        }
        else
        {
            _itemInformationText.text = null;
        }
    }
    /// <summary>
    /// Only acts when a page slot is selected: it drops back to the top level of the same entry and
    /// moves the cursor to that entry's button.
    /// </summary>
    private void ReturnDefaultVaule()
    {
        if(secondMenuNumber != 0)
        {
            secondMenuNumber = 0;
            firstMenuSelect = false;
            secondMenuSelect = false;
            
            IconMovePosition();
        }
        
    }
    /// <summary>
    /// Mirrors UI_WeaponGroupScript's HUD: an empty weapon name means no weapon, so the digits are
    /// hidden, the default sprite is shown and the bar is emptied. Otherwise the sprite, digit
    /// sprites and bar fill are copied; the main weapon has four digit images, the sub weapon
    /// three.
    /// </summary>
    void CheckWeaponImage()
    {
        //武器图标显示
        if (UI_WeaponGroupScript.Instance.mainWeaponName != "")
        {
            mainWeaponImage.sprite = UI_WeaponGroupScript.Instance.mainWeaponImage.sprite;
            //判断无限武器
            if (UI_WeaponGroupScript.Instance.mainWeaponName == "Baguette")
            {
                for (int i = 0; i < 4; i++)
                {
                    mainWeaponNumber[i].gameObject.SetActive(false);
                }
                _positiveInfinity.SetActive(true);
                _mainWeaponBar.fillAmount = 1;
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    mainWeaponNumber[i].sprite = UI_WeaponGroupScript.Instance._mainWeaponNumber[i].sprite;
                    mainWeaponNumber[i].gameObject.SetActive(true);
                }
  
                _positiveInfinity.SetActive(false);
                _mainWeaponBar.fillAmount = UI_WeaponGroupScript.Instance._mainWeaponBar.fillAmount;
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                mainWeaponNumber[i].gameObject.SetActive(false);
            }
            _positiveInfinity.SetActive(false);
            mainWeaponImage.sprite = defaultWeaponImage;
            _mainWeaponBar.fillAmount = 0;
        }

        if (UI_WeaponGroupScript.Instance.subWeaponName != "")
        {
            subWeaponImage.sprite = UI_WeaponGroupScript.Instance.subWeaponImage.sprite;
            for (int i = 0; i < 3; i++)  
            {
                subWeaponNumber[i].gameObject.SetActive(true);
                subWeaponNumber[i].sprite = UI_WeaponGroupScript.Instance._subWeaponNumber[i].sprite;
            }
            _subWeaponBar.fillAmount = UI_WeaponGroupScript.Instance._subWeaponBar.fillAmount;
        }
        else
        {
            for (int i = 0; i < 3; i++)  
            {
                subWeaponNumber[i].gameObject.SetActive(false);
            }
            subWeaponImage.sprite = defaultWeaponImage;
            _subWeaponBar.fillAmount = 0;
        }
    }
    private void CheckHeartAnimator()
    {
        // The health ratio picks the heart animation: above 0.5 plays state 1, above 0.25 up to
        // 0.5 state 2, otherwise state 3. Example: 30 of 100 gives 0.3 and PoundingHeart2. With
        // both values zero the ratio is NaN, which fails every test, so no state is played.
        var percent = (float)Singleton<UI_BaseModeScript>.Instance.character.HealthPoint /
                      (float)Singleton<UI_BaseModeScript>.Instance.character.MaxHealthPoint;
        if (percent > 0.5f)
        {
            _heartIcon.Play("PoundingHeart1");
        }
        else if(percent <= 0.5f && percent > 0.25f)
        {
            _heartIcon.Play("PoundingHeart2");
        }
        else if (percent <= 0.25f)
        {
            _heartIcon.Play("PoundingHeart3");
        }
    }
    private void CheckHeartBar()
    {
        // Fills the heart bar with the same HP ratio, 0 empty to 1 full.
        _heartBar.fillAmount = (float)Singleton<UI_BaseModeScript>.Instance.character.HealthPoint /
                      (float)Singleton<UI_BaseModeScript>.Instance.character.MaxHealthPoint;
    }
    /// <summary>
    /// Only when SettingManager's close conditions allow it, opens or closes the settings window
    /// and sets this menu to the opposite visibility.
    /// </summary>
    public virtual void MenuWindowsActive(bool _vaule)
    {
        if (Singleton<SettingManager>.Instance.ClosedConditionsCheck())
        {
            Singleton<SettingManager>.Instance.WindowsActive(_vaule);
            gameObject.SetActive(!_vaule);
        }
    }
    void PushEnterButton()
    {
        if (Singleton<SolratroInput>.Instance.ConfirmButton())
        {
            // Confirm on entries 0–2 opens that page: the skill page starts the cursor at slot 2,
            // the weapon and item pages at slot 1, and the button switches to its opened sprite.
            // The cursor is moved before SwitchMenuPage, so on the item page the slots are
            // refilled before the page is shown.
            if (!firstMenuSelect && firstMenuNumber != 3)
            {
                firstMenuSelect = true;
                //技能导向
                if (firstMenuNumber == 0)
                {
                    secondMenuNumber = 2;
                    IconMovePosition();
                }
                //武器道具导向
                else if(firstMenuNumber == 1 || firstMenuNumber == 2)
                {
                    secondMenuNumber = 1;
                    IconMovePosition();
                }
                //最后一个菜单为设置，会单独判断那里作为另外执行
                firstObject[firstMenuNumber].GetComponent<UnityEngine.UI.Image>().sprite =
                    FirstMenuButtonSprite[2];
                SwitchMenuPage(firstMenuNumber);
            }

            if (!firstMenuSelect && firstMenuNumber == 3)
            {
                // Subscribes this menu to SettingManager's window action only while that action
                // has no handler, so repeated opens do not add it again.
                if (Singleton<SettingManager>.Instance._SetWindowsAction == null)
                {
                    Singleton<SettingManager>.Instance._SetWindowsAction += this.MenuWindowsActive;
                }

                MenuWindowsActive(true);
            }
        }
        // Return from an open page goes back to the top level: the button returns to its focused
        // sprite and slot 0 sends the cursor to the button.
        if (Singleton<SolratroInput>.Instance.ReturnButton() && firstMenuSelect)
        {
            firstMenuSelect = false;
            firstObject[firstMenuNumber].GetComponent<UnityEngine.UI.Image>().sprite =
                FirstMenuButtonSprite[1];
            //重置
            secondMenuNumber = 0;
            IconMovePosition();
        }
    }

    /// <summary>
    /// Hides all three pages, then shows the one for _id; entry 3 has no page here. The heart is
    /// refreshed on every switch.
    /// </summary>
    void SwitchMenuPage(int _id)
    {
        for (int i = 0; i < 3; i++)
        {
            menuList[i].SetActive(false);
        }

        if (_id < 3)
        {
            menuList[_id].SetActive(true);
        }
        
        //切菜单时刷新状态
        CheckHeartAnimator();
    }
    /// <summary>
    /// Keys are (entry, slot) pairs; slot 0 of entries 0–3 is the top-level button itself.
    /// </summary>
    private void AddMenu1Position()
    {
        for (int i = 0; i < 4; i++)
        {
            objectIcon.position = firstObject[i];
            objectIcon.width = 231;
            objectIcon.height = 125;
            iconPosition.Add(new Vector2(i,0),objectIcon);
        }
    }
    /// <summary>
    /// Item page: slots 1–8, matching the eight item slots.
    /// </summary>
    private void AddMenu2Page3Position()
    {
        for (int i = 1; i <= 8; i++)
        {
            objectIcon.position = secondObject_3[i-1];
            objectIcon.width = 215;
            objectIcon.height = 178;
            iconPosition.Add(new Vector2(2,i),objectIcon);
        }
    }
    /// <summary>
    /// Weapon page: slots 1–5; the checks in IconMovePosition1 treat 1–3 as owned weapons, 4 as the
    /// main and 5 as the sub weapon.
    /// </summary>
    private void AddMenu2Page2Position()
    {
        for (int i = 1; i <= 5; i++)
        {
            objectIcon.position = secondObject_2[i-1];
            objectIcon.width = 125;
            objectIcon.height = 125;
            iconPosition.Add(new Vector2(1,i),objectIcon);
        }
    }
    
    /// <summary>
    /// Skill page: slots 1–18 under entry 0.
    /// </summary>
    private void AddMenu2Page1Position()
    {
        for (int i = 1; i <= 18; i++)
        {
            objectIcon.position = secondObject_1[i-1];
            objectIcon.width = 121;
            objectIcon.height = 121;
            iconPosition.Add(new Vector2(0,i),objectIcon);
        }
    }

    /// <summary>
    /// Before confirm, up and down move between top-level entries; after confirm, the open page's
    /// own handler runs. Entry 3 has no page handler.
    /// </summary>
    private void PushMoveIconKey()
    {
        if (!firstMenuSelect)
        {
            FirstMenuMoveFunction();
        }
        else if (firstMenuSelect)
        {
            if (firstMenuNumber == 0)
            {
                SecondMenuMoveFunction_List1();
            }
            if (firstMenuNumber == 1)
            {
                SecondMenuMoveFunction_List2();
            }
            if (firstMenuNumber == 2)
            {
                SecondMenuMoveFunction_List3();
            }
        }
    }

    /// <summary>
    /// Item page as two rows of four, slots 1–4 and 5–8. Right at a row end (4 or 8) and left at a
    /// row start (1 or 5) turn the page instead of moving; up and down jump four slots between
    /// rows. Only one direction is handled per frame, in the order right, left, up, down. Example:
    /// slot 6 up gives 2.
    /// </summary>
    void SecondMenuMoveFunction_List3()
    {
        if (Singleton<SolratroInput>.Instance.RightCursor())
        {
            switch (secondMenuNumber)
            {
                case 4:
                    GetItemNextPage();
                    break;
                        
                case 8:
                    GetItemNextPage();
                    break;
                default:
                    secondMenuNumber += 1 ;
                    break;
            }
            // Called even when nothing moved; on the item page this also refills the slots and
            // info text.
            IconMovePosition();
            return;
        }

        if (Singleton<SolratroInput>.Instance.LeftCursor())
        {
            switch (secondMenuNumber)
            {
                case 1:
                    GetItemLastPage();
                    break;
                case 5:
                    GetItemLastPage();
                    break;
                default:
                    secondMenuNumber -= 1 ;
                    break;
            }
            IconMovePosition();
            return;
        }

        if (Singleton<SolratroInput>.Instance.UpCursor())
        {
            if(secondMenuNumber>4)
                secondMenuNumber -= 4 ;
            
            IconMovePosition();
            return;
        }
            
        if (Singleton<SolratroInput>.Instance.DownCursor())
        {
            if(secondMenuNumber<5)
                secondMenuNumber += 4 ;
                
            IconMovePosition();
            return;
        }
    }

    /// <summary>
    /// Weapon page: left and right move across slots 1–5 and stop at the ends; up and down only
    /// choose main (0) or sub (1) weapon information without moving the cursor.
    /// </summary>
    void SecondMenuMoveFunction_List2()
    {
        if (Singleton<SolratroInput>.Instance.RightCursor())
        {
            if(secondMenuNumber != 5)
                secondMenuNumber += 1 ;
            
            IconMovePosition();
            return;
        }

        if (Singleton<SolratroInput>.Instance.LeftCursor())
        {
            if(secondMenuNumber != 1)
                secondMenuNumber -= 1 ;
            
            IconMovePosition();
            return;
        }

        if (Singleton<SolratroInput>.Instance.UpCursor())
        {
            //显示主武器介绍
            _weaponInformationIndex = 0;
            return;
        }
            
        if (Singleton<SolratroInput>.Instance.DownCursor())
        {
            //显示副武器介绍
            _weaponInformationIndex = 1;
            return;
        }
    }

    /// <summary>
    /// Skill page: slot 1 stands alone, slots 2–16 act as three rows of five (2–6, 7–11, 12–16) and
    /// 17, 18 follow the rows. Right from a row end (6, 11, 16) reaches 17 and from 1 reaches 7;
    /// left from 7, 12 or 2 reaches 1, and from 17 returns to 11. Up and down move five slots
    /// within the grid. Example: slot 3 down gives 8, then right gives 9.
    /// </summary>
    void SecondMenuMoveFunction_List1()
    {
        if (Singleton<SolratroInput>.Instance.RightCursor())
        {
            switch (secondMenuNumber)
            {
                case 1:
                    secondMenuNumber = 7 ;
                    break;
                    
                case 6:
                    secondMenuNumber = 17 ;
                    break;
                    
                case 11:
                    secondMenuNumber = 17 ;
                    break;
                case 18:
                    break;
                default:
                    secondMenuNumber += 1 ;
                    break;
            }
            IconMovePosition();
            return;
        }

        if (Singleton<SolratroInput>.Instance.LeftCursor())
        {
            switch (secondMenuNumber)
            {
                case 17:
                    secondMenuNumber = 11 ;
                    break;
                    
                case 12:
                    secondMenuNumber = 1 ;
                    break;
                    
                case 7:
                    secondMenuNumber = 1 ;
                    break;
                case 1:
                    break;
                default:
                    secondMenuNumber -= 1 ;
                    break;
            }
            IconMovePosition();
            return;
        }

        if (Singleton<SolratroInput>.Instance.UpCursor())
        {
            if(secondMenuNumber > 6)
                switch (secondMenuNumber)
                {
                    case 17:
                        break;
                            
                    case 18:
                        break;
                    
                    default:
                        secondMenuNumber -= 5 ;
                        break;
                }
                    
            IconMovePosition();
            return;
        }
            
        if (Singleton<SolratroInput>.Instance.DownCursor())
        {
            if(secondMenuNumber < 12  && secondMenuNumber != 1)
                secondMenuNumber += 5 ;
                
            IconMovePosition();
            return;
        }
    }

    
    /// <summary>
    /// Up and down move between the four top-level entries, clamped to 0–3; the button sprites are
    /// refreshed every frame.
    /// </summary>
    void FirstMenuMoveFunction()
    {
        if (Singleton<SolratroInput>.Instance.UpCursor())
        {
            firstMenuNumber = firstMenuNumber > 0 ? firstMenuNumber - 1 : firstMenuNumber;
            IconMovePosition();
        }

        if (Singleton<SolratroInput>.Instance.DownCursor())
        {
            firstMenuNumber = firstMenuNumber < 3 ? firstMenuNumber + 1 : firstMenuNumber;
            IconMovePosition();
        }
        
        FirstMenuButtonSpriteSwitch();
    }

    private void FirstMenuButtonSpriteSwitch()
    {
        firstObject[firstMenuNumber].GetComponent<UnityEngine.UI.Image>().sprite =
            FirstMenuButtonSprite[1];
        for (int i = 0; i < firstObject.Length; i++)
        {
            if (i != firstMenuNumber)
            {
                firstObject[i].GetComponent<UnityEngine.UI.Image>().sprite =
                    FirstMenuButtonSprite[0];
            }
        }
    }

    /// <summary>
    /// Central cursor move: the (entry, slot) pair must be registered by Start, since TryGetValue
    /// resets objectIcon to its default when the key is missing. Moving to any weapon slot
    /// reselects main-weapon information, and any move on the item page refills the slots so the
    /// window and text follow secondMenuNumber.
    /// </summary>
    void IconMovePosition()
    {
        //寻找需要的数据
        iconPosition.TryGetValue(new Vector2(firstMenuNumber,secondMenuNumber), out objectIcon);
        if (firstMenuNumber == 1 && secondMenuNumber > 0)
        {
            _weaponInformationIndex = 0;
        }
        IconMovePositionAction();

        if (firstMenuNumber == 2)
        {
            GetItemVaule();
        }
    }
    void IconMovePositionAction()
    {
        // Both tweens take 0.1 s and use SetUpdate(true), so they run on unscaled time and still
        // animate when Time.timeScale is 0.
        _iconObj.DOSizeDelta(new Vector2(objectIcon.width,objectIcon.height), 0.1f).SetUpdate(true);
        _iconObj.transform.DOMove(objectIcon.position.transform.position, 0.1f).SetUpdate(true);
    }
    /// <summary>
    /// Direct selection on the skill page, with slot 0 meaning the top level. Slots 2–16 are
    /// refused when their skillVaule entry (slot minus 2) is zero; firstMenuSelect is already
    /// updated even when the move is refused. Unlike IconMovePosition, it only moves the cursor,
    /// with no other side effects.
    /// </summary>
    public void IconMovePosition0(int _sNumber)
    {
        if (_sNumber == 0)
        {
            firstMenuSelect = false;
        }
        else
        {
            firstMenuSelect = true;
        }

        if (_sNumber > 1 && _sNumber < 17)
        {
            if (skillVaule[_sNumber - 2] == 0)
            {
                return;
            }
        }
        
        firstMenuNumber = 0;
        secondMenuNumber = _sNumber;
        iconPosition.TryGetValue(new Vector2(0,_sNumber), out objectIcon);
        IconMovePositionAction();
    }
    
    /// <summary>
    /// Direct selection on the weapon page: slots 1–3 need a nonzero weaponVaule at slot minus 1,
    /// slot 4 an equipped main weapon and slot 5 a sub weapon.
    /// </summary>
    public void IconMovePosition1(int _sNumber)
    {
        if (_sNumber == 0)
        {
            firstMenuSelect = false;
        }
        else
        {
            firstMenuSelect = true;
        }
        if (_sNumber >= 1 && _sNumber <= 3)
        {
            if (weaponVaule[_sNumber - 1] == 0 )
            {
                return;
            }
        }
        else if (_sNumber == 4 )
        {
            if (UI_WeaponGroupScript.Instance.mainWeaponName == "")
            {
                return;
            }
        }
        else if ( _sNumber == 5)
        {
            if (UI_WeaponGroupScript.Instance.subWeaponName == "")
            {
                return;
            }
        }
        firstMenuNumber = 1;
        secondMenuNumber = _sNumber;
        iconPosition.TryGetValue(new Vector2(1,_sNumber), out objectIcon);
        IconMovePositionAction();
    }
    
    /// <summary>
    /// Direct selection on the item page: slots 1–8 need a nonzero itemVaule at slot minus 1.
    /// </summary>
    public void IconMovePosition2(int _sNumber)
    {
        if (_sNumber == 0)
        {
            firstMenuSelect = false;
        }
        else
        {
            firstMenuSelect = true;
        }

        if (_sNumber > 0 && _sNumber < 9)
        {
            if (itemVaule[_sNumber - 1] == 0)
            {
                return;
            }
        }
        firstMenuNumber = 2;
        secondMenuNumber = _sNumber;
        iconPosition.TryGetValue(new Vector2(2,_sNumber), out objectIcon);
        IconMovePositionAction();
    }
    /// <summary>
    /// Direct selection under entry 3 with no checks; only slot 0 is registered there.
    /// </summary>
    public void IconMovePosition3(int _sNumber)
    {
        if (_sNumber == 0)
        {
            firstMenuSelect = false;
        }
        else
        {
            firstMenuSelect = true;
        }
        firstMenuNumber = 3;
        secondMenuNumber = _sNumber;
        iconPosition.TryGetValue(new Vector2(3,_sNumber), out objectIcon);
        IconMovePositionAction();
    }
}
