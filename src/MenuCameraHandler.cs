/*
 * Eases this camera toward the _pos transform every frame and, one second after Awake, fades the
 * _BlurImg overlay in from transparent to 0.6 alpha over two seconds through iTween calling
 * UpdateBlur.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;

public class MenuCameraHandler : MonoBehaviour
{
    public static MenuCameraHandler Instance;
    public Transform _pos;
    public float _fSpeed = 1f;
    public float _fBlurSpeeed = 1f;

    private bool isUpdateBlur;
    private float _fBlurVal;
    public BlurOptimized _blurScr;
    public Image _BlurImg;

    #region gameobject methods
    // Awake method called
    void Awake()
    {
        Instance = this;
        Invoke("EnableBlur", 1f);
        Invoke("EnableBlurUI", 1f);
    }
    // OnEnable method called
    void OnEnable()
    {
        if (Instance == null)
            Instance = this;
    }
    // OnDisable method called
    void OnDisable()
    {
        if (Instance != null)
            Instance = null;
    }
    void Update()
    {
        // Lerping by deltaTime times speed covers a fixed share of the remaining gap each frame:
        // at speed 1 and 60 fps about 1.7%, so it slows as it nears.
        transform.position = Vector3.Lerp(transform.position, _pos.position, Time.deltaTime * _fSpeed);
    }

    void EnableBlur()
    {
    }
    void EnableBlurUI()
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", .6f, "time", 2, "easetype", iTween.EaseType.linear, "onupdate", "UpdateBlur", "onupdatetarget", this.gameObject));
    }
    public void UpdateBlur(float _opacity)
    {
        _BlurImg.color = new Color(_BlurImg.color.r, _BlurImg.color.g, _BlurImg.color.b, _opacity);
    }
    #endregion gameobject methods
}
