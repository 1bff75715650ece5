/*
 * On enable, if this item's character is the one chosen in saved progress, waits 0.1 seconds and
 * simulates a click so the scroll list centers on it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class PJSelectedCenterOnEnabled : MonoBehaviour {    

    public PJSelectedCenterOnEnabled () {
    }
        
    void OnEnable () {        
        if(GameGlobal.Instance.gameProgress.myProgress.currentPJ == GetComponent<PJSelect>().numPJ) {
            StartCoroutine(_OnEnabled());
        }
    }

    IEnumerator _OnEnabled() {
        yield return new WaitForSeconds(0.1f);
        GetComponent<UIGetCenterElementCenterOnClick>().OnClick();
    }
}
