/*
 * Animates a menu pop-up in and out. Entry fades the background in, springs each pop-up object up
 * from zero scale in turn, starts an endless pulse on the unlock button and then sets the menu
 * state. Exit shrinks the objects in reverse order and deactivates the panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class MenuPopUpEffects : MonoBehaviour {
	public GameObject BG_Panel;
	public GameObject[] PopUpObjects ;
	public GameObject[] MoveObjects ;
	public GameObject _UnlockBtn ;
	void Awake()
	{
		 
	}
	public IEnumerator OnEntryAnimation(e_MENUSTATE nextState)
	{ 
		for(int i=0; i < PopUpObjects.Length ; i++)
		{
			PopUpObjects[i].transform.localScale = Vector3.zero;
		} 
		if(BG_Panel){ 
			BG_Panel.GetComponent<Image> ().color = new Color (1, 1, 1, 0);
		}
		
		yield return new WaitForSeconds(0.05f); 
		transform.localPosition = Vector3.zero;
		if(BG_Panel){ 
			iTween.ValueTo(BG_Panel,iTween.Hash("from",0f,"to",1f,"time",.5f,"onupdatetarget",gameObject, "onupdate","OnPanelFade"));
		} 
		
		for(int i=0; i < PopUpObjects.Length ; i++)
		{
			iTween.ScaleTo(PopUpObjects[i], iTween.Hash("Scale",Vector3.one,"time",.5f,"easetype",iTween.EaseType.spring));
			yield return new WaitForSeconds(.1f);
		} 
		yield return new WaitForSeconds(.1f);  
		
		// Any earlier pulse tween is removed and the scale reset to 1 first, so re-entering the
		// menu does not stack a second ping-pong loop between 1 and 1.15.
		if(_UnlockBtn){
			if(_UnlockBtn.GetComponent<iTween>()){
				Destroy (_UnlockBtn.GetComponent<iTween>());
			}
			_UnlockBtn.transform.localScale = Vector3.one;
			iTween.ScaleTo(_UnlockBtn, iTween.Hash("Scale",Vector3.one * 1.15f,"time",1f,"easetype",iTween.EaseType.spring,"looptype",iTween.LoopType.pingPong));
		}
		StaticVariables.mMenuState = nextState;
	}
	 
	public void OnPanelFade(float val)
	{ 
		if(BG_Panel){
			BG_Panel.GetComponent<Image>().color = new Color(1,1,1,val); 
		} 
	}
	
	/// <summary>
	/// Exit takes 0.05 s per pop-up plus 0.35 s, for example 0.5 s for three objects, and ends by
	/// switching this object off.
	/// </summary>
	public IEnumerator OnExitAnimation()
	{
		for(int i= PopUpObjects.Length - 1; i >= 0  ; i--)
		{
			iTween.ScaleTo(PopUpObjects[i], iTween.Hash("Scale",Vector3.zero,"time",.15f,"easetype",iTween.EaseType.easeInQuart));
			yield return new WaitForSeconds(.05f);
		} 
		if(BG_Panel){
			iTween.ValueTo(BG_Panel,iTween.Hash("from",1f,"to",0f,"time",.5f,"onupdatetarget",gameObject, "onupdate","OnPanelFade"));
		} 
		yield return new WaitForSeconds(.35f);
		gameObject.SetActive(false);
	} 
}
