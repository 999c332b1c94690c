/*
 * Turns a button into a cooldown display for an ObjectID. OnButtonEnable either locks the button
 * and shows the timer and fill overlay, or unlocks it. While it is locked, Update redraws the
 * remaining time every frame and unlocks the button once the time reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuntionalityEnableTimer : MonoBehaviour {

	public Text _Timer;
	public Image _Fade;
	ObjectID _RefClass;

	bool isCheckUpdate = false;

	void  Update()
	{
		if (isCheckUpdate && _RefClass != null) {
			
			// Shows minutes and seconds with two digits each, so 125.7 remaining reads as 02:05.
			_Timer.text = "" + ((int)(_RefClass._fWaitingTime / 60)).ToString("00") + ":" + ((int)(_RefClass._fWaitingTime % 60)).ToString("00");

			_Fade.fillAmount =getFillAmount();

			if(_RefClass._fWaitingTime <= 0)
			{
				DisableTimerValue();
			}
		}
	}

    
    /// <summary>
    /// Fill is the remaining time divided by the full wait for the object's type, so 30 s left of a
    /// 60 s wait gives 0.5.
    /// </summary>
    float getFillAmount()
	{
		float fullWaitingTime = 0;
		switch (_RefClass.mObjectType) {
			case e_OBJECT_TYPE.WAshingMachine :
				fullWaitingTime = StaticVariables._fWashingMachineWaitingTime ;
				break;
			case e_OBJECT_TYPE.RotatingWheel :
                	fullWaitingTime = StaticVariables._fRotatingObjWaitingTime;
					break;
			case e_OBJECT_TYPE.ScratchPole :
				fullWaitingTime = StaticVariables._fSwipeWaitingTime;
				break;

		}
		return (_RefClass._fWaitingTime) / (fullWaitingTime);
	}

	public void OnButtonEnable(ObjectID _objClass)
	{
		_RefClass = _objClass;

		if (_objClass._bWaitingTimerEnabled) {
			EnableTimerValues();
		} else {
			DisableTimerValue();
		}
        
	}

	/// <summary>
	/// The button, its raycast and its click animation are all switched off so the locked button
	/// takes no input. DisableTimerValue reverses each of these.
	/// </summary>
	void EnableTimerValues()
	{
		isCheckUpdate = true;
		_Timer.gameObject.SetActive (true);
		_Fade.gameObject.SetActive (true);
		gameObject.GetComponent<Image>().raycastTarget = false;
		gameObject.GetComponent<Button> ().interactable = false;
		gameObject.GetComponent<Button> ().enabled = false;
		if(gameObject.GetComponent<ButtonClickAnimation>())
	   		gameObject.GetComponent<ButtonClickAnimation>().enabled = false;
	}

	void DisableTimerValue()
	{
		isCheckUpdate = false;
		_Timer.gameObject.SetActive (false);
		_Fade.gameObject.SetActive (false);
		gameObject.GetComponent<Image>().raycastTarget = true;
		gameObject.GetComponent<Button> ().enabled = true;
		gameObject.GetComponent<Button> ().interactable = true;
		if(gameObject.GetComponent<ButtonClickAnimation>())
			gameObject.GetComponent<ButtonClickAnimation>().enabled = true;
	}
}
