/*
 * A scene icon that switches between a keyboard sprite and a gamepad sprite. Setup stores the
 * keyboard sprite in sprite[0], leaving sprite[1] as the gamepad sprite set in the Inspector. Both
 * InputKeyGamePadCheck events and a per-frame poll of its flags choose which sprite the
 * SpriteRenderer shows.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
public class SolratroKeyCodeIconForScenes : SolratroKeyCodeIcon
{
    [SerializeField] Sprite[] sprite;

    protected override void Start_()
    {
       
        base.Start_();
        // sprite needs at least two entries. Slot 0 is overwritten from the bound key, so an
        // Inspector value there is lost.
        sprite[0] = _iconSO.sprites[GetIconNumber()];

        Singleton<InputKeyGamePadCheck>.Instance.UseKeyIcon += UseKeyIcon;
        Singleton<InputKeyGamePadCheck>.Instance.UsePadIcon += UsePadIcon;
    }
    
    void UseKeyIcon()
    {
        // _spriteRenderer is assigned by the base Start_ only when iconMode is not UI.
        _spriteRenderer.sprite = sprite[0];
        print("键盘图标");
    }
    void UsePadIcon()
    {
        _spriteRenderer.sprite = sprite[1];
        print("手柄图标");
    }

    void OnDestroy()
    {
        // Unsubscribing keeps the singleton from calling handlers of a destroyed icon.
        Singleton<InputKeyGamePadCheck>.Instance.UseKeyIcon -= UseKeyIcon;
        Singleton<InputKeyGamePadCheck>.Instance.UsePadIcon -= UsePadIcon;
    }
    private void Update()
    {
        // UseKey is checked first, so when both flags are true the keyboard icon wins.
        if (Singleton<InputKeyGamePadCheck>.Instance.UseKey)
        {
            UseKeyIcon();
        }
        else if (Singleton<InputKeyGamePadCheck>.Instance.UseGamePad)
        {
            UsePadIcon();
        }
    }
}
