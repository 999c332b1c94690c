/*
 * Starts looping iTween animations at Start, picked by flags that may combine: scaling down to
 * 0.75, a local X move by +_fMoveVal and a local Y move by -_fMoveVal.
 */
using UnityEngine;

public class InsAnimations : MonoBehaviour
{
    public bool _bIsScaling;
    public bool _bIsMovingX;
    public bool _bIsMovingY;

    public float _fMoveVal;
    public float _fTimer = 0.25f;

    void Start()
    {
        if (_bIsScaling)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * 0.75f, "time", _fTimer, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
        }
        if (_bIsMovingX)
        {
            Vector3 mTemp = gameObject.transform.localPosition;
            // Each move target is taken from the local position at Start, and pingPong sends the
            // object back, so it oscillates over _fTimer seconds each way.
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(mTemp.x + _fMoveVal, mTemp.y, mTemp.z),
                "time", _fTimer, "looptype", iTween.LoopType.pingPong, "islocal", true, "easetype", iTween.EaseType.linear));
        }
        if (_bIsMovingY)
        {
            Vector3 mTemp = gameObject.transform.localPosition;
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(mTemp.x, mTemp.y - _fMoveVal, mTemp.z),
                "time", _fTimer, "looptype", iTween.LoopType.pingPong, "islocal", true, "easetype", iTween.EaseType.linear));
        }
    }

}
