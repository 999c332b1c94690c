using UnityEngine;

public class BackButtonScript : MonoBehaviour
{

	// Use this for initialization
	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
	}
	
    // Update is called once per frame
	void Update ()
	{
	
	}

	void OnBackButtonClick ()
	{
		if (StaticVariables.mCurrentScene == e_SCENE_STATE.MAIN_MENU) {
			MenuPageHandler.Instance.OnButtonClick (StaticVariables._backButtonString);
		} else if (StaticVariables.mCurrentScene == e_SCENE_STATE.LEVEL_SELECTION) {
			LevelSelectionManager.Instance.OnButtonClick (StaticVariables._backButtonString);
		} else if (StaticVariables.mCurrentScene == e_SCENE_STATE.LEVEL_SELECTED_PLAY_GAME) {
			UIHandler.Instance.OnButtonClick (StaticVariables._backButtonString);
		} 
	}
}
