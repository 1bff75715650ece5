/*
 * Restarts UITweener animations from their beginning whenever the object is enabled or Play is
 * called. It uses the assigned mTween if set, otherwise every UITweener on this object.
 */
using UnityEngine;

public class TweenOnEnable : MonoBehaviour {

    public UITweener mTween;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Calls OnEnable so the tweens replay without toggling the object.
    /// </summary>
    public void Play()
    {
        OnEnable();
    }

    void OnEnable()
    {
        if (mTween != null)
        {
            mTween.ResetToBeginning();
            mTween.PlayForward();
        }
        else
        {
            UITweener[] tweenComponents = GetComponents<UITweener>();

            foreach (UITweener mTweenAux in tweenComponents)
            {
                mTweenAux.ResetToBeginning();
                mTweenAux.PlayForward();
            }
        }
    }
}
