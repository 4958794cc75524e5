/*
 * Runs a find-the-hidden-objects loop. Each frame it aims at a point a fixed distance ahead of the
 * camera, finds the nearest unfound target and fills the crosshair as that point gets closer.
 * Holding the same target within validationDst for validationTime marks it found, pauses the
 * search and shows its picture with a count. Fade-outs scheduled through Invoke then turn the
 * search back on, and when none remain the replay and quit buttons appear.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectMinDst : MonoBehaviour
{
    public HiddenObject[] targets;
    public Camera mainCam;
    public int remainingObj;
    public float DstFromCenter = 10.0f;
    public Image Crosshair;
	public Animator CrosshairAnim;
	public Animator Black;
	public Animator Item;
	public Animator end;
	public float validationTime = 3.0f;
	public float validationDst = 100.0f;
	public float validationMin = 400.0f;
	float minDst;
	/// <summary>
	/// LastNearest and LastTime track how long the aim has stayed on one target; switching target
	/// or leaving validationDst resets the timer.
	/// </summary>
	HiddenObject LastNearest;
	float LastTime;
	/// <summary>
	/// Holds SmoothDamp's velocity between frames, so it must persist across calls.
	/// </summary>
	float velocity;
	public Image dImage;
	public Text dText;
	public Text dText2;
	public GameObject ReplayButton;
	public GameObject ReplayButton2;
	public GameObject QuitButton;
	public GameObject QuitButton2;
	public StartSplash GuideSplash;
	public StartSplash GuideSplashBG;
    private void Start()
    {
        
    }
	
	/// <summary>
	/// Cleared while a found item is shown or a replay splash runs; DoFadeOut and StartSplash turn
	/// it back on.
	/// </summary>
	public bool enableSearch = true;
	
    // Update is called once per frame
    private void Update()
    {
		if (enableSearch){
        Vector3 Pos = mainCam.transform.position + mainCam.transform.forward * DstFromCenter;
        HiddenObject nearest = null;
        minDst = float.MaxValue;
        remainingObj = 0;
        for(int i = targets.Length -1 ; i >=0; --i)
        {
            if (targets[i].Found == false)
            {
				remainingObj++;
                float dst = Vector3.Distance(Pos, targets[i].transform.position);
                if (minDst > dst)
                {
                    minDst = dst;
                    nearest = targets[i];
                }
            }
        }
		if (remainingObj > 0){
			float progress = 0;
			if (ReplayButton.activeSelf){
				ReplayButton.SetActive(false);
				ReplayButton2.SetActive(false);
				QuitButton.SetActive(false);
				QuitButton2.SetActive(false);
			}
			
			
			if (minDst < validationMin){
				// Maps distance linearly to fill: with the defaults 100 and 400, a distance of 250
				// gives 1 - 150/300 = 0.5, and anything within 100 gives 1.
				progress = 1-(Mathf.Max(minDst-validationDst, 0)/(validationMin-validationDst));
				
			}
			
			Crosshair.fillAmount = Mathf.SmoothDamp(Crosshair.fillAmount, progress, ref velocity, 0.2f);
			
			// Timing starts only on the frame after a target becomes nearest, because the else
			// branch first records it in LastNearest.
			if (nearest == LastNearest && minDst < validationDst){
				LastTime += Time.deltaTime;
				CrosshairAnim.SetTrigger("High");
				Crosshair.fillAmount = 1;
				if (LastTime >= validationTime){
					nearest.Found = true;
					// remainingObj was counted before this target was marked, so the shown figure
					// subtracts one: 3 left shows 2 with plural wording, 2 shows 1 with singular
					// wording, and 1 shows the all-found message.
					if(remainingObj > 1){
						if(remainingObj > 2){
							dText.text = (remainingObj-1).ToString();
							dText2.text = ("Encore     indices à trouver");
						}else{
							dText.text = (remainingObj-1).ToString();
							dText2.text = ("Encore        indice à trouver");
						}
					}else{
						dText.text = string.Empty;
						dText2.text = ("Tous les indices ont été découverts");
					}
					dImage.sprite = nearest.Img;
					
					Crosshair.fillAmount = 0;
					enableSearch = false;
					Item.ResetTrigger("FadeOut");
					Black.SetTrigger("FadeIn");
					Item.SetTrigger("FadeIn");
					
					// The last target goes through FadeOut2Step, which shows the end panel for
					// another 8 seconds before the usual fade-out.
					if (remainingObj > 1){
						Invoke("DoFadeOut", 8f);
					}else{
						Invoke("FadeOut2Step", 8f);
					}
				}
			}else{
				LastTime = 0;
				LastNearest = nearest;
				CrosshairAnim.SetTrigger("Low");
			}
			
			
		}else{
			
			if (!ReplayButton.activeSelf){
				ReplayButton.SetActive(true);
				ReplayButton2.SetActive(true);
				QuitButton.SetActive(true);
				QuitButton2.SetActive(true);
			}
		}
		}
    }
	
	
	
   private void DoFadeOut(){
	   Item.SetTrigger("FadeOut");
		end.SetTrigger("FadeOut");
	   Black.SetTrigger("FadeOut");
	   // After the last target, resuming the search finds remainingObj at zero, which brings up
	   // the replay and quit buttons.
	   enableSearch = true;
	   
   }
   private void FadeOut2Step(){
	   Item.SetTrigger("FadeOut");
		end.ResetTrigger("FadeOut");
	   end.SetTrigger("FadeIn");
	   Invoke("DoFadeOut", 8f);
   }
   
   
   
   
   public void Replay(){
	   enableSearch = false;
	   for(int i = targets.Length -1 ; i >=0; --i)
        {
				
				targets[i].Found = false;
				
		
		}
		
			if (ReplayButton.activeSelf){
				ReplayButton.SetActive(false);
				ReplayButton2.SetActive(false);
				QuitButton.SetActive(false);
				QuitButton2.SetActive(false);
			}
		
		LastTime = 0f;
		// Triggers left pending from the previous round are cleared so they do not fire after the
		// reset.
		Item.ResetTrigger("FadeIn");
		end.ResetTrigger("FadeIn");
		
		Item.ResetTrigger("FadeOut");
		end.ResetTrigger("FadeOut");
		
		
		// Search stays off until StartSplash.Go runs 8 seconds later and re-enables it through
		// ReenableSearch.
		GuideSplashBG.FadeIn(8f);
		GuideSplash.FadeIn(8f);
   }
   
   
   
   public void QuitApp(){
	   Application.Quit();
   }
}
