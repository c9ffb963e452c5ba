/*
 * Drives the health HUD: each frame sets the HP bar fill from the inherited character's health and
 * picks a heart animation from the health ratio. RefreshShowHPBar sizes the background, border and
 * right border cap to the character's max health. Start runs the base setup before sizing the bar.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_Mode1Script : UI_BaseModeScript
{
    [SerializeField] private Animator _healthImage;
    [SerializeField] private Image _image_Background;
    [SerializeField] private Image _image_HPBar;
    [SerializeField] private Image _image_Border;
    [SerializeField] private Image _image_BorderRight;

    protected void Start()
    {
        base.Start();
        RefreshShowHPBar();
    }

    private void Update()
    {
        try
		{
		    // Each HP is a tenth of a full bar, capped at the max health's share: HP 7 of 10 gives
		    // 0.7. An unassigned character throws here and is logged instead of stopping Update.
		    _image_HPBar.GetComponent<Image>().fillAmount = Mathf.Clamp(0.1f * character.HealthPoint, 0,
		        0.1f * character.MaxHealthPoint);
		}
		catch (Exception)
		{
		    print("UI_Base_Mode下的Information_UI_Canvas下的Mode1上的脚本并没有对Character进行对应的赋值");
		}
        //在血量减少的情况下，让心脏图标开始跳动，表示自己处于战斗状态
        //同时要根据血量来计算相应的跳动速度
        HealthImageAnimControl();
    }
    
    
    /// <summary>
    /// 该方法用于控制心脏图标的动作状态，通过玩家的HP值与MaxHP值的比值来判断对应的动画状态
    /// 目前有3种动画状态
    /// </summary>
    void HealthImageAnimControl()
    {
        if (character != null)
        {
            // HP 3 of 10 gives 0.3, which plays PoundingHeart2. At a ratio of 0 or below, no
            // branch runs, so the last clip keeps playing.
            float imgValue = (float)character.HealthPoint / (float)character.MaxHealthPoint;
            if (imgValue > 0.5f)
            {
                _healthImage.Play("PoundingHeart1");
            }
            else if (imgValue > 0.25f && imgValue <= 0.5f)
            {
                _healthImage.Play("PoundingHeart2");
            }
            else if (imgValue > 0f && imgValue <=0.25f)
            {
                _healthImage.Play("PoundingHeart3");
            }
        }
    }

    /// <summary>
    /// 根据玩家MaxHp的不同来动态调整玩家的血量条长度
    /// </summary>
    public override void RefreshShowHPBar()
    {
        if (character != null)
        {
            // Max health 8 gives a scale of 0.8 and a right cap x of 164 - 0.2 * 320 = 100. Max
            // health 10 leaves it at 164.
            float _imgScale = character.MaxHealthPoint / 10f;
            _image_Background.GetComponent<Image>().fillAmount = _imgScale;
            _image_Border.GetComponent<Image>().fillAmount = _imgScale;
            _image_BorderRight.transform.localPosition = new Vector3(164 - (1 - _imgScale) * 320, _image_BorderRight.transform.localPosition.y, _image_BorderRight.transform.localPosition.z);
        }
    }
}
