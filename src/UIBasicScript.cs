/*
 * Each frame, reads the assigned character's movement state, turns it into an index into a
 * portrait set and copies that portrait's sprite and animator controller onto one UI image. The
 * portrait set is loaded from Resources in Awake when none is assigned in the Inspector, so it
 * exists before the first Update. Separate public switches show or hide the battle information
 * canvas and this object itself for story scenes.
 */
using SolratroAdventure;
using UnityEngine;
using UnityEngine.UI;

public class UIBasicScript : Singleton<UIBasicScript>
{
   [Header("这个就是角色使用的头像组")]
   [SerializeField] private StoryHeadImageScriptableObject storyHeadImageScriptableObject;
   [SerializeField] private Image image;
   public bool isSpStates;
   public Character character;
   
   [SerializeField] private GameObject _information_Canvas;
   [SerializeField] private CharacterStates.MovementStates _movementStates;
   
   public Character character2P, character3P, character4P;
   [SerializeField] private int _testID;

   /// <summary>
   /// Falls back to the Solratro portrait set in Resources when none is assigned, so UIImage_Changed
   /// has a set to index.
   /// </summary>
   public void VoidImageSOCheck()
   {
      if (storyHeadImageScriptableObject == null)
      {
         storyHeadImageScriptableObject = Resources.Load("Scriptable/UIHeadImage/Solratro") as StoryHeadImageScriptableObject;
      }
   }
   public void UI_CanvasShowBattle(bool _show)
   {
      _information_Canvas.SetActive(_show);
   }
   public void UI_CanvasShowStory(bool _show)
   {
      gameObject.SetActive(_show);
   }
   private void Awake()
   {
      VoidImageSOCheck();
   }
   private void Update()
   {
      ImageChangedLogic();
   }

   /// <summary>
   /// Copies the sprite of portrait entry _id onto the image, then its animator controller when the
   /// entry has an Animator; without one, the image keeps the controller it already had. The id
   /// must be a valid index into _headImage and the entry must carry an Image.
   /// </summary>
   private void UIImage_Changed(int _id)
   {
      image.sprite = storyHeadImageScriptableObject._headImage[_id].GetComponent<Image>().sprite;
      Animator animator = null;
      try
      {
         animator = storyHeadImageScriptableObject._headImage[_id].GetComponent<Animator>();
      }
      catch
      {
         print("物体没有动画");
      }
      if (animator != null)
      {
         image.GetComponent<Animator>().runtimeAnimatorController = animator.runtimeAnimatorController;
      }
   }
    
   private void ImageChangedLogic()
   {
      if (character == null) return;
      _movementStates = character.MovementState;
      UIImage_Changed(ImageChangedSelect(_movementStates));
   }

    /// <summary>
    /// Idle gives 0, Running 5, Jumping and Dangling 1, Defeat 9, and every other state 0; with
    /// isSpStates set the result is always 0. For example, a running character shows portrait 5.
    /// </summary>
    private int ImageChangedSelect(CharacterStates.MovementStates __movementStates)
    {
        if (!isSpStates)
        {
            switch (__movementStates)
            {
                //会使用不同头像的表情
                case CharacterStates.MovementStates.Idle:
                    return 0;
                case CharacterStates.MovementStates.Running:
                    return 5;
                case CharacterStates.MovementStates.Jumping:
                    return 1;
                case CharacterStates.MovementStates.Dangling:
                    return 1;
                case CharacterStates.MovementStates.Defeat:
                    return 9;
            }
        }
        else if (isSpStates)
        {
            return 0;
        }
        return 0;
    }
   public void _Test_ChangedUI()
   {
      UIImage_Changed(_testID);
   }
}
