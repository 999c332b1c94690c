/*
 * Shows one tutorial hint at a time. SetInstruction clears every hint hand and text panel, then
 * for the given id shows a single hand and message and records the active id in StaticVariables.
 * For some ids it also stores a seen flag in PlayerPrefs. Id 100 ends the tutorial and restores
 * the controls, and the static Instance lets other code reach the handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionHandler : MonoBehaviour {

	public static InstructionHandler Instance;

	public GameObject _JoyStickBtn;
	public GameObject _JumpBtn;
	public GameObject _JoyStickHand;
	public GameObject _JumpHand;
	public GameObject _EatBtnHand;
	public GameObject _PauseBtnHand;
	public GameObject _ScoreBtnHand;
	public GameObject _TimerBtnHnd;
	public GameObject _MissionBtnHand;
	public GameObject _Panel1;
	public GameObject _Panel2;

	[Header ("Panel :")]
	public Text _Panel1Ins;
	public Text _Panel2Ins;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Awake always claims Instance, while enabling fills it only when it is empty, so a copy
	/// enabled later does not replace the current one.
	/// </summary>
	void OnEnable()
	{ 
		if(Instance == null) {
			Instance = this;
		}
	}

	void OnDisable()
	{
		if(Instance) {
			Instance = null;
		}
	}

	public void SetInstruction(int insID)
	{
		_Panel1Ins.text = "";
		_Panel2Ins.text = "";

		_Panel1.SetActive (false);
		_Panel2.SetActive (false);

		_JoyStickHand.SetActive (false);
		_JumpHand.SetActive (false);
		_EatBtnHand.SetActive (false);
		_PauseBtnHand.SetActive (false);
		_ScoreBtnHand.SetActive (false);
		_TimerBtnHnd.SetActive (false);
		_MissionBtnHand.SetActive (false);


		// Ids 1 to 3 use the first panel, and 4, 5 and 101 to 104 use the second. An id not listed
		// leaves everything hidden and the static tutorial state unchanged.
		switch (insID) {
		case 100 :
			DisableInstructions ();
			break;
		// The first step shows only the joystick; the jump button appears from id 2 onwards.
		case 1:
			_JoyStickHand.SetActive (true);
			StaticVariables._iInstructionID = 1;
			StaticVariables._IsInstructionAvailable = true;
			_JoyStickBtn.SetActive (true);
			_JumpBtn.SetActive (false);
			_Panel1Ins.text = "* Move JoyStick To move player.";
			_Panel1.SetActive(true);
			break;
		case 2: 
			_JumpHand.SetActive (true);
			StaticVariables._iInstructionID = 2;
			StaticVariables._IsInstructionAvailable = true;
			_JoyStickBtn.SetActive (true);
			_JumpBtn.SetActive (true);
			_Panel1.SetActive(true);
			_Panel1Ins.text = "* Tap to make Cat Jump.";
			break;

		case 3: 
			_EatBtnHand.SetActive (true);
			StaticVariables._iInstructionID = 3;
			StaticVariables._IsInstructionAvailable = true;
			// The key is the prefix joined with a number, which is not always the case id: id 3
			// writes number 2 and id 104 writes number 1.
			PlayerPrefs.SetInt(StaticVariables._sInstruction + 2 , 1);
			_Panel1.SetActive(true);
			_Panel1Ins.text = "* Press Eat Button to make cat to EAT food.";
			break;
		case 101:
			_Panel2.SetActive(true);
			_Panel2Ins.text = "* Press to pause the game" ;
			_PauseBtnHand.SetActive(true);
			StaticVariables._iInstructionID = 101;
			StaticVariables._IsInstructionAvailable = true;
			break;
		case 102:
			_Panel2.SetActive(true);
			_Panel2Ins.text = "* Game Play time";
			_TimerBtnHnd.SetActive(true);
			StaticVariables._iInstructionID = 102;
			StaticVariables._IsInstructionAvailable = true;
			break;
		case 103:
			_Panel2.SetActive(true);
			_Panel2Ins.text = "* Game Score" ;
			_ScoreBtnHand.SetActive(true);
			StaticVariables._iInstructionID = 103;
			StaticVariables._IsInstructionAvailable = true;
			break;
		case 104:
			_Panel2.SetActive(true); 
			_Panel2Ins.text = "* Press to Check for MISSIONS" ;  
			_MissionBtnHand.SetActive(true);
			StaticVariables._iInstructionID = 104;
			StaticVariables._IsInstructionAvailable = true;
			PlayerPrefs.SetInt(StaticVariables._sInstruction + 1 , 1);
			break;
		case 4:
			_Panel2.SetActive(true);  
			_Panel2Ins.text = "* Move food near to CAT roaming around to FEED."  ;
			StaticVariables._iInstructionID = 4;
			StaticVariables._IsInstructionAvailable = true;
			PlayerPrefs.SetInt(StaticVariables._sInstruction + 4 , 1);
			break;
		case 5:
			_Panel2.SetActive(true);  
			_Panel2Ins.text = "* Escape from DOG after eating food and Survive."  ;
			StaticVariables._iInstructionID = 5;
			StaticVariables._IsInstructionAvailable = true;
			PlayerPrefs.SetInt(StaticVariables._sInstruction + 5 , 1);
			break;
		} 
	}

	/// <summary>
	/// Brings back both control buttons if a step hid them, and clears the active id so no hint is
	/// treated as showing.
	/// </summary>
	void DisableInstructions()
	{
		if (!_JoyStickBtn.activeInHierarchy) {
			_JoyStickBtn.SetActive (true);
		} 
		if (!_JumpBtn.activeInHierarchy) {
			_JumpBtn.SetActive (true);
		} 
		_Panel1.SetActive (false);
		_Panel2.SetActive (false);
		StaticVariables._iInstructionID = 0;
		StaticVariables._IsInstructionAvailable = false;
	}
}
