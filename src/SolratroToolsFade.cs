using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 屏幕淡出: a black full-screen image whose alpha runs one transition per FadeOut call: to black
/// in the first third of the time, black in the second, clear again in the last (TransferPoint
/// moves the player at 2 s of its 3 s fade and gives control back at 3 s). The alpha is kept here
/// and painted on the image when one is set.
/// </summary>
public class SolratroToolsFade : Singleton<SolratroToolsFade>
{
    [SerializeField] private Image _fadeImage;

    [SerializeField] private float _alpha;

    private float _fadeTime;

    private float _fadeTimeCount;

    public void FadeOut(float time)
    {
        _fadeTime = time;
        _fadeTimeCount = 0;
    }

    private void Update()
    {
        if (_fadeTimeCount >= _fadeTime)
        {
            return;
        }

        _fadeTimeCount += Time.deltaTime;
        float third = _fadeTimeCount * 3 / _fadeTime;
        _alpha = Mathf.Clamp01(third < 1 ? third : third < 2 ? 1 : 3 - third);

        if (_fadeImage != null)
        {
            _fadeImage.color = new Color(0, 0, 0, _alpha);
        }
    }
}
