/*
 * Shows a splash that fades out after Delay seconds and restarts its music. When linked to a
 * controller, it turns that controller's search back on 2 seconds after fading out. FadeIn shows
 * the splash again and repeats the same timed fade-out.
 */
using UnityEngine;

public class StartSplash : MonoBehaviour
{
    public ObjectMinDst Controller;
    public float Delay = 3.0f;
    private Animator _anim;
    private CanvasGroup _canvasGroup;

    private AudioSource _music;

    private void Awake()
    {
        _anim = GetComponent<Animator>();
        _canvasGroup = GetComponent<CanvasGroup>();
        _music = GetComponent<AudioSource>();
    }

    private void Start()
    {
        Invoke("Go", Delay);
    }

    private void Go()
    {
        _canvasGroup.interactable = false;
        _canvasGroup.blocksRaycasts = false;
        _anim.SetTrigger("FadeOut");
        if (_music != null)
        {
            if (!_music.isPlaying)
            {
                _music.Play();
            }
            else
            {
                // Stopping first makes the music start from the beginning on every fade-out.
                _music.Stop();
                _music.Play();
            }
        }

        if (Controller != null)
        {
            Invoke("ReenableSearch", 2f);
        }
    }
    
    private void ReenableSearch(){
        Controller.enableSearch = true;
    }
	
	public void FadeIn(float fadeoutDelay){
		// Both triggers are cleared so one left pending from an earlier call cannot fire after
		// this fade-in.
		_anim.ResetTrigger("FadeOut");
		_anim.ResetTrigger("FadeIn");
		_anim.SetTrigger("FadeIn");
        Invoke("Go", fadeoutDelay);
	}
}
