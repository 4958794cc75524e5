/*
 * Fades its splash out once. It stops the CanvasGroup from taking input or blocking raycasts,
 * fires the Animator's FadeOut trigger, and ignores any later calls.
 */
using UnityEngine;

public class SplashManager : MonoBehaviour
{
    private Animator _anim;
    private CanvasGroup _canvasGroup;
    private bool _fadedOut;

    private void Awake()
    {
        _anim = GetComponent<Animator>();
        _canvasGroup = GetComponent<CanvasGroup>();
    }

    public void SplashFadeOut()
    {
        if (!_fadedOut)
        {
            _canvasGroup.interactable = false;
            _canvasGroup.blocksRaycasts = false;
            _anim.SetTrigger("FadeOut");
            _fadedOut = true;
        }

    }
}
