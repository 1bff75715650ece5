using System.Collections;
using UnityEngine;

/// <summary>
/// Centers the weapon carousel on this element when it is the current weapon, as
/// PJSelectedCenterOnEnabled does for the characters.
/// </summary>
public class ArmaSelectedCenterOnEnabled : MonoBehaviour {

    void OnEnable () {
        if(GameGlobal.Instance.gameProgress.myProgress.currentShotgun == GetComponent<ArmaSelect>().numShotgun) {
            StartCoroutine(_OnEnabled());
        }
    }

    IEnumerator _OnEnabled() {
        // One frame lets the carousel start before the center click runs, so the weapon shows at once.
        yield return null;
        GetComponent<UIGetCenterElementCenterOnClick>().OnClick();
    }
}
