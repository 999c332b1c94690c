/*
 * Central audio player: it holds effect, loop and two background AudioSources plus their clips,
 * and other scripts reach it through the static Instance. The mute setting is an int PlayerPrefs
 * key that SetSoundStatus applies to the global AudioListener volume and to the sound button
 * sprite; OnSoundButtonClick flips it and applies it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Kept on the first instance to wake; OnDisable clears it only when it points to this object,
    /// so disabling a second manager does not clear the first.
    /// </summary>
    public static SoundManager Instance;

    [Header("Sound Button:")]
    [SerializeField]
    private Image _BtnSound;

    [SerializeField]
    private Sprite _SoundOn;

    [SerializeField]
    private Sprite _SoundOff;

    [SerializeField]
    [Header("Effects :")]
    private AudioSource _EffectSource;

    [SerializeField]
    private AudioSource _LoopSource;

    [SerializeField]
    private AudioClip _btnClick;

    [SerializeField]
    private AudioClip _WashingMachine;

    [SerializeField]
    private AudioClip _ScratchPole;

    [SerializeField]
    private AudioClip _Swimming;

    [SerializeField]
    private AudioClip _EatFood;

    [SerializeField]
    private AudioClip _CoinCollect;

    [SerializeField]
    private AudioClip _carHorn;

    [SerializeField]
    private AudioClip _Dog;

    [SerializeField]
    private AudioClip _DoorOpen;

    [SerializeField]
    private AudioClip _FridgeOpen;

    [SerializeField]
    private AudioClip _LcEffect;

    [SerializeField]
    private AudioClip _LfEffect;

    [SerializeField]
    private AudioClip _Jump;

    [SerializeField]
    private AudioClip _Walk;

    [SerializeField]
    private AudioClip _PointsCount;

    [SerializeField]
    private AudioClip _LoadingPageCat;


    [SerializeField]
    private AudioClip[] _CatSounds;

    [SerializeField]
    private AudioClip[] _HitObjects;

    [SerializeField]
    private AudioClip[] _StarSound;

    [Header("BG Sounds: ")]
    [SerializeField]
    private AudioSource _BGSource1;

    [SerializeField]
    private AudioSource _BGSource2;

    [SerializeField]
    private AudioClip _MenuBGSound;

    [SerializeField]
    private AudioClip _PlayAreaBGSound;

    [SerializeField]
    private AudioClip _CityAmbienceBGSound;

    bool isBGChanged = false;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        // Applied in Awake so the saved mute setting takes effect before any sound plays.
        SetSoundStatus();
    }

    void OnEnable()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void OnDisable()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /* S O U N D   M A N A G E M E N T */
    public void OnSoundButtonClick()
    {
        // Toggles between 0 and 1; a missing key reads as 0, so the first press mutes.
        if (PlayerPrefs.GetInt("Cat_Sounds") == 0)
        {
            PlayerPrefs.SetInt("Cat_Sounds", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Cat_Sounds", 0);
        }
        SetSoundStatus();
    }

    public void SetSoundStatus()
    {
        // 1 means muted, with master volume 0; any other value, including a missing key, plays at
        // full volume.
        if (PlayerPrefs.GetInt("Cat_Sounds") == 1)
        {
            AudioListener.volume = 0f;
        }
        else
        {
            AudioListener.volume = 1f;
        }

        // Scenes without a sound button still get the volume applied; only the sprite update is
        // skipped.
        if (_BtnSound == null)
        {
            return;
        }

        if (PlayerPrefs.GetInt("Cat_Sounds") == 1)
        {
            _BtnSound.sprite = _SoundOff;
        }

        else
        {
            _BtnSound.sprite = _SoundOn;
        }
    }

    /* SOUND EFFECTS */
    public void OnClickSound()
    {
        _EffectSource.PlayOneShot(_btnClick);
    }

    public void PlayLoopEffect(e_LEVELSTATE mObj)
    {
        // Other level states leave the loop source unchanged.
        switch (mObj)
        {
            case e_LEVELSTATE.SwimmingPool:
                _LoopSource.clip = _Swimming;
                _LoopSource.Play();
                break;
            case e_LEVELSTATE.WashingMachine:
                _LoopSource.clip = _WashingMachine;
                _LoopSource.Play();
                break;
            case e_LEVELSTATE.Eat_Food:
                _LoopSource.clip = _EatFood;
                _LoopSource.Play();
                break;
        }
    }

    public void OnIncreaseScoreSound()
    {
        // Shares the loop source with PlayLoopEffect, so starting the score count replaces any
        // loop clip that is playing.
        _LoopSource.clip = _PointsCount;
        _LoopSource.Play();
    }

    public void OnSwipeSound()
    {
        // Single-clip effects are skipped when no clip is assigned.
        if (_ScratchPole)
        {
            _EffectSource.PlayOneShot(_ScratchPole);
        }
    }

    public void OnCollectCoinsSound()
    {
        if (_CoinCollect)
        {
            _EffectSource.PlayOneShot(_CoinCollect);
        }
    }

    public void OnHornSound()
    {
        if (_carHorn)
        {
            _EffectSource.PlayOneShot(_carHorn);
        }
    }

    public void OnDogSound()
    {
        if (_Dog)
        {
            _EffectSource.PlayOneShot(_Dog);
        }
    }

    public void OnDoorOpenSound()
    {
        if (_DoorOpen)
        {
            _EffectSource.PlayOneShot(_DoorOpen);
        }
    }

    public void OnFridgeOpenSound()
    {
        if (_FridgeOpen)
        {
            _EffectSource.PlayOneShot(_FridgeOpen);
        }
    }

    public void OnHitSound()
    {
        // Random.Range with ints excludes the upper bound, so the index runs from 0 to Length - 1;
        // the array needs at least one clip.
        int mRand = Random.Range(0, _HitObjects.Length);
        _EffectSource.PlayOneShot(_HitObjects[mRand]);
    }

    public void OnCatSound()
    {
        int mRand = Random.Range(0, _CatSounds.Length);
        _EffectSource.PlayOneShot(_CatSounds[mRand]);
    }

    public void OnJumpSound()
    {
        if (_Jump)
        {
            _EffectSource.PlayOneShot(_Jump);
        }
    }

    public void OnWalkSound()
    {
        if (_Walk)
        {
            _EffectSource.PlayOneShot(_Walk);
        }
    }

    public void OnLevelFailedSound()
    {
        if (_LfEffect)
        {
            _EffectSource.PlayOneShot(_LfEffect);
        }
    }

    public void OnLevelCompleteSound()
    {
        if (_LcEffect)
        {
            _EffectSource.PlayOneShot(_LcEffect);
        }
    }

    public void PlayCatInLoadingPage()
    {
        if (_LoadingPageCat)
        {
            _EffectSource.PlayOneShot(_LoadingPageCat);
        }
    }

    public void OnStarEnableSound(int starSoundVal)
    {
        // starSoundVal indexes _StarSound directly and must lie within its length.
        _EffectSource.PlayOneShot(_StarSound[starSoundVal]);
    }

    public void StopLoopClip()
    {
        _LoopSource.Stop();
    }

    public void SetBGSounds(int SceneID, bool isCity = false)
    {
        // Applies the mute setting again each time the background music changes.
        SetSoundStatus();

        // 1 plays menu music, 2 pauses both sources, and 3 plays level music, also resuming
        // _BGSource2 with whatever clip it already holds for city levels; any other ID only
        // applies the mute setting.
        if (SceneID == 1)
        {
            _BGSource1.clip = _MenuBGSound;
            _BGSource1.Play();
            _BGSource2.Pause();
        }
        else if (SceneID == 2)
        {
            _BGSource1.Pause();
            _BGSource2.Pause();
        }
        else if (SceneID == 3)
        {
            _BGSource1.clip = _PlayAreaBGSound;
            _BGSource1.Play();
            _BGSource2.Pause();

            if (isCity)
            {
                _BGSource2.Play();
            }
        }
    }
}
