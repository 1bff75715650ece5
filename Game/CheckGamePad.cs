/*
 * Polls the joystick names once a second and writes a localized on or off message into the UILabel
 * on this object.
 */
using UnityEngine;
using System.Collections;

public class CheckGamePad : MonoBehaviour {
    
    bool connected;
    UILabel debugLabel;
   
    IEnumerator CheckForControllers() {
        
        while (true) {
            string[] controllers = Input.GetJoystickNames();
            // Any entry at all counts as connected, even an entry whose name is empty.
            if (controllers.Length > 0)
            {
                connected = true;
                debugLabel.text = GameGlobal.Instance.mTranslate.Localize("gamepad_on");
            }
            else if (controllers.Length == 0)
            {
                connected = false;
                debugLabel.text = GameGlobal.Instance.mTranslate.Localize("gamepad_off");
            }


            yield return new WaitForSeconds(1);
        }
    }
    void OnEnable()
    {
        // The label has to be fetched before the coroutine starts, because its first pass writes
        // to it at once.
        debugLabel = GetComponent<UILabel>();
        StartCoroutine(CheckForControllers());
    }
}
