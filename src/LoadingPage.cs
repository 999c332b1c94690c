/*
 * Shows a loading screen that waits two seconds, then loads the scene named in
 * StaticVariables._sSceneToLoad asynchronously and mirrors its progress in a fill bar, a
 * percentage text and a row of foot icons. Start also sends hide and ad-loading calls through
 * ExternalInterfaceHandler.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingPage : MonoBehaviour
{
    public Image _progressBar;
    public Text _LoadingText;
    private AsyncOperation _AsyncProcess;
    public Image[] _FootArray;
    public Sprite _enabledSpr;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
		if(SoundManager.Instance)
		{
			SoundManager.Instance.SetBGSounds(2,false);
		}

        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.HideGPlus, string.Empty);
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowAds, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.StartAdLoading);

        StaticVariables.mCurrentScene = e_SCENE_STATE.Loading;

        GameObject mTemp = new GameObject();
        iTween.MoveTo(mTemp, iTween.Hash("x", 10, "time", 1.0f));

        _progressBar.fillAmount = 0;
        StartCoroutine(ChangeSceneWithDelay(2));
    }

    IEnumerator ChangeSceneWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
		if(SoundManager.Instance)
		{
			SoundManager.Instance.PlayCatInLoadingPage();
		}
        _AsyncProcess = SceneManager.LoadSceneAsync(StaticVariables._sSceneToLoad);
        _AsyncProcess.allowSceneActivation = true;
    }
	// Update is called once per frame
	void Update ()
	{
		if (_AsyncProcess != null)
        {
            // Unity's progress stops at 0.9 until activation, so it is rescaled: 0.45 gives a half
            // fill, 50% and five feet.
            _progressBar.fillAmount = (_AsyncProcess.progress / .9f);
            _LoadingText.text = " " + Mathf.FloorToInt(_AsyncProcess.progress / .9f * 100) + "%";

            EnableFoot(Mathf.FloorToInt(_AsyncProcess.progress / .9f * 10));
        }
	}
	void EnableFoot(int enableCount)
    {
        // Icons are only switched on, never back, so the lit count grows as progress rises.
        for (int i = 0; i < enableCount;i++)
        {
            _FootArray[i].sprite = _enabledSpr;
        }
    }
}
