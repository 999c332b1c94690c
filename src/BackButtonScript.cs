/*
 * Survives scene loads and turns the Escape key, which Unity also raises for the Android back
 * button, into a back-button click for the handler of StaticVariables.mCurrentScene.
 */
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
		if (Input.GetKeyDown (KeyCode.Escape)) OnBackButtonClick ();
	}

	void OnBackButtonClick ()
	{
		// Any scene other than Menu, LevelSelection or Gameplay ignores the key.
		if (StaticVariables.mCurrentScene == e_SCENE_STATE.Menu) {
			MenuPageHandler.Instance.OnButtonClick (StaticVariables._backButtonString);
		} else if (StaticVariables.mCurrentScene == e_SCENE_STATE.LevelSelection) {
			LevelSelectionManager.Instance.OnButtonClick (StaticVariables._backButtonString);
		} else if (StaticVariables.mCurrentScene == e_SCENE_STATE.Gameplay) {
			UIHandler.Instance.OnButtonClick (StaticVariables._backButtonString);
		} 
	}
}
