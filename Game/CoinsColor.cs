/*
 * On enable, tints the button and sprite by whether total coins reach ten times the current weapon
 * level.
 */
using UnityEngine;

public class CoinsColor : MonoBehaviour 
{
    public Color enabledColor, disabledColor;

    void OnEnable()
    {
        
        // For example, weapon level 3 needs at least 30 coins. The check runs only on enable.
        if ( GameGlobal.Instance.gameProgress.myProgress.totalCoins >= GameManager.instance.weaponLevel*10 )
        {
            GetComponent<UIButton>().defaultColor = enabledColor;
            GetComponent<UISprite>().color = enabledColor;
        }
        else
        {
            GetComponent<UIButton>().defaultColor = disabledColor;
            GetComponent<UISprite>().color = disabledColor;
        }
    }

    void Update()
    {

    }
}
