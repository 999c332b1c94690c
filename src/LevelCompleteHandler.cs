/*
 * Plays the level-complete pop-up as one timed sequence. A caller starts OnEntryAnimation as a
 * coroutine. It hides everything, then fades and scales the panel in and pops the child objects in
 * one by one. Next it counts the timer, total and hit bonuses up through iTween value tweens,
 * which call back into the On...Increase methods to write each number and into the ...Complete
 * methods to settle each stripe. It ends by starting ShowStars and setting the game state it was
 * given.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class LevelCompleteHandler : MonoBehaviour {
	public GameObject[] PopUpObjects ;
	public GameObject BG_PanelFade;
	public GameObject BG_PanelScale;
	public GameObject _LcTimerBonusText;
	public GameObject _LcTotalBonusText;
	public GameObject _LcHitBonusText;
	public GameObject _TimerBonusStripe;
	public GameObject _HitBonusStripe; 
	 
	[HideInInspector]
	public int _iTimerValue;
	[HideInInspector]
	public int _iCoinBonus; 
	[HideInInspector]
	public int _iHitRewards; 
	[HideInInspector]
	public int _iTotalRewards; 
	[HideInInspector]
	public int _iTotalStarsInGame;
	
	
	[Header ("starEffect")]
	public Image[] Stars;
	public GameObject _StarParticle;
	public Vector3 [] _StarPos;
	public GameObject Btn_Next;
	 
	public GameObject _ParentForParticles;
	/// <summary>
	/// Steps are driven by fixed waits, not by tween completion. With three pop-ups, 0.1 + 0.1 +
	/// 0.5 + 3 × 0.1 = 1.0 s pass before the score sound and the stripes start. The state is set
	/// right after ShowStars is started, so it changes before the stars have finished appearing.
	/// </summary>
	public IEnumerator OnEntryAnimation(e_GAME_STATE nextState)
	{ 
		// Removes an iTween component left on this object by an earlier run before the reset
		// below.
		if(GetComponent<iTween>()){
			Destroy(GetComponent<iTween>());
		}
		for(int i=0; i < PopUpObjects.Length ; i++)
		{
			PopUpObjects[i].transform.localScale = Vector3.zero;
		}  
		for(int i=0; i < Stars.Length ; i++)
		{
			Stars[i].gameObject.transform.localScale = Vector3.zero;
		}
		
		if(BG_PanelFade){ 
			BG_PanelFade.GetComponent<Image> ().color = new Color (1, 1, 1, 0);
		}
		if(Btn_Next){ 
			Btn_Next.transform.localScale = Vector3.zero;
		} 
		   
		_TimerBonusStripe.SetActive(false);
		_HitBonusStripe.SetActive(false);
		
		if(BG_PanelScale){ 
			BG_PanelScale.GetComponent<RectTransform>().localScale = Vector3.zero;
		} 
		yield return new WaitForSeconds(0.1f);
		if(BG_PanelFade){ 
			iTween.ValueTo(BG_PanelFade,iTween.Hash("from",0f,"to",1f,"time",.5f,"onupdatetarget",gameObject, "onupdate","OnPanelFade"));
		} 
		yield return new WaitForSeconds(0.1f);
		
		iTween.ScaleTo(BG_PanelScale, iTween.Hash("Scale",Vector3.one,"time",1f,"easetype",iTween.EaseType.easeOutBack,"delay",0f));
		yield return new WaitForSeconds(.5f);
		for(int i=0; i < PopUpObjects.Length ; i++)
		{
			iTween.ScaleTo(PopUpObjects[i], iTween.Hash("Scale",Vector3.one,"time",.5f,"easetype",iTween.EaseType.easeOutBack));
			yield return new WaitForSeconds(.1f);
		}
		
		if(SoundManager.Instance)
		{
			SoundManager.Instance.OnIncreaseScoreSound();
		}
		
		_TimerBonusStripe.SetActive(true);
		_HitBonusStripe.SetActive(true); 
		          
		    
		// The stripe slides to its local origin and swells to 1.5. OnTimerBonusIncreaseComplete
		// later moves it to its resting slot and shrinks it back to normal size.
		iTween.MoveTo(_TimerBonusStripe,iTween.Hash(
			"position",Vector3.zero,"time",.5f,"easetype",iTween.EaseType.easeOutBack,"islocal",true));
		
		iTween.ScaleTo(_TimerBonusStripe,iTween.Hash("scale",Vector3.one * 1.5f,"time",.25f,"delay",0f,"easetype",iTween.EaseType.easeInOutExpo));
		yield return new WaitForSeconds(.1f);
		iTween.ValueTo(_LcTimerBonusText,iTween.Hash("from",0f,"to",_iTimerValue, "time",.5f,
			"onupdatetarget",gameObject, "onupdate","OnTimerBonusIncrease",
			"oncomplete","OnTimerBonusIncreaseComplete","oncompletetarget",gameObject)); 
		 
		// The total counts over 2 s, four times as long as each bonus count. Meanwhile its text is
		// zeroed, grown to 1.5 and scaled back to 1 after a 0.75 s delay.
		iTween.ValueTo(_LcTotalBonusText,iTween.Hash("from",0f,"to",_iTotalRewards, "time",2f,
			"onupdatetarget",gameObject, "onupdate","OnTotalRewardsIncrease")); 
		_LcTotalBonusText.GetComponent<RectTransform>().localScale = Vector3.zero;
		
		iTween.ScaleTo(_LcTotalBonusText,iTween.Hash("scale",Vector3.one * 1.5f,"time",.25f,"delay",0f,"easetype",iTween.EaseType.easeInOutExpo));
		iTween.ScaleTo(_LcTotalBonusText,iTween.Hash("scale",Vector3.one,"time",.25f,"delay",.75f,"easetype",iTween.EaseType.easeInOutExpo));
		yield return new WaitForSeconds(.9f);
		  
		iTween.MoveTo(_HitBonusStripe,iTween.Hash(
			"position",Vector3.zero,"time",.5f,"easetype",iTween.EaseType.easeOutBack,"islocal",true));
		iTween.ScaleTo(_HitBonusStripe,iTween.Hash("scale",Vector3.one * 1.5f,"time",.25f,"delay",0f,"easetype",iTween.EaseType.easeInOutExpo));
		yield return new WaitForSeconds(.1f);
		iTween.ValueTo(_LcHitBonusText,iTween.Hash("from",0f,"to",_iHitRewards, "time",.5f,"onupdatetarget",gameObject, "onupdate","OnTargetBonusIncrease",
			"oncomplete","OnTargetBonusIncreaseComplete","oncompletetarget",gameObject)); 
		yield return new WaitForSeconds(.9f);
		yield return new WaitForSeconds(0.1f);  
		StartCoroutine(ShowStars());
		StaticVariables.mGameState = nextState; 
	}
	
	public void OnTimerBonusIncrease(int val)
	{
		_LcTimerBonusText.GetComponent<Text> ().text = ""+val;
	}
	/// <summary>
	/// Runs when the timer bonus count ends. It drops the stripe to local y 48 with a bounce and
	/// stops SoundManager's looping clip.
	/// </summary>
	public void OnTimerBonusIncreaseComplete()
	{ 
		iTween.MoveTo(_TimerBonusStripe,iTween.Hash("position",new Vector3(0,48f,0),"time",.3f,"islocal",true,"easetype",iTween.EaseType.easeOutBounce));
		iTween.ScaleTo(_TimerBonusStripe,iTween.Hash("scale",Vector3.one,"time",.3f,"delay",0f,"easetype",iTween.EaseType.easeOutBounce)); 
		if(SoundManager.Instance)
		{ 
			SoundManager.Instance.StopLoopClip();
		} 
	} 
	
	public void OnTargetBonusIncrease(int val)
	{ 
		_LcHitBonusText.GetComponent<Text> ().text = ""+val;
	}
	/// <summary>
	/// Counterpart for the hit bonus; its stripe settles at local y 2, below the timer stripe.
	/// </summary>
	public void OnTargetBonusIncreaseComplete()
	{ 
		iTween.MoveTo(_HitBonusStripe,iTween.Hash("position",new Vector3(0,2f,0),"time",.3f,"islocal",true,"easetype",iTween.EaseType.easeOutBounce));
		iTween.ScaleTo(_HitBonusStripe,iTween.Hash("scale",Vector3.one,"time",.3f,"delay",0f,"easetype",iTween.EaseType.easeOutBounce)); 
	}
	
	public void OnTotalRewardsIncrease(int val)
	{ 
		_LcTotalBonusText.GetComponent<Text> ().text = ""+val;
	}
	
	/// <summary>
	/// Receives the 0 to 1 tween value on each update and applies it as the alpha of the white
	/// panel image.
	/// </summary>
	public void OnPanelFade(float val)
	{
		
		if(BG_PanelFade){
			BG_PanelFade.GetComponent<Image>().color = new Color(1,1,1,val); 
		} 
	}
	/// <summary>
	/// Only the first _iTotalStarsInGame entries of Stars are enabled and animated; the rest stay
	/// disabled. With 2 of 3 earned, stars 0 and 1 drop from scale 5 to 1 with their sounds 0.3 s
	/// apart, and Next appears 0.25 + 2 × 0.3 = 0.85 s after the start. With none earned, Next
	/// appears after 0.25 s.
	/// </summary>
	IEnumerator ShowStars()
	{
		if(Btn_Next){ 
			Btn_Next.transform.localScale = Vector3.zero;
		}
		Debug.Log("LEVEL COMPLE STARS :: "+_iTotalStarsInGame);
		 for(int i=0; i < Stars.Length ; i++)
		{
			Stars[i].gameObject.transform.localScale = Vector3.zero;
			
		}  
		
		yield return new WaitForSeconds(0.25f);
		
		for(int i=0; i < Stars.Length ; i++)
		{
			Stars[i].enabled = false;
			
			if( i < _iTotalStarsInGame) 
			{
				if(SoundManager.Instance)
				{
					SoundManager.Instance.OnStarEnableSound(i);
				} 
				Stars[i].enabled = true;
				Stars[i].transform.localScale = Vector3.one * 5;
				iTween.ScaleTo(Stars[i].gameObject,iTween.Hash("scale",Vector3.one,"time",0.25f,"easetype",iTween.EaseType.easeOutBounce));
				
				yield return new WaitForSeconds(.3f); 
			}
		} 
		if(Btn_Next){ 
			iTween.ScaleTo(Btn_Next, iTween.Hash("scale",Vector3.one,"time",.35f,"easetype",iTween.EaseType.easeOutBack));  
		}  
		if(SoundManager.Instance)
		{
			SoundManager.Instance.SetBGSounds(1,false);
		}
	}  
}
