/*
 * On each enable, shows the win-a-character button only when the player has at least 500 coins. At
 * least one character other than index 8 must also still have the value 0 in the characters array.
 * The button click opens the WIN_A_CHARACTER screen.
 */
using UnityEngine;

public class WinACharacter : MonoBehaviour {

    public GameObject winACharButton;

    void OnEnable()
    {
        winACharButton.SetActive(false);

        if (GameGlobal.Instance.gameProgress.myProgress.totalCoins < 500)
        {
            winACharButton.SetActive(false);
        }
        else
        {
            bool isUnlockCharacter = false;
            for (int i = 0; i < GameGlobal.Instance.gameProgress.totalCharacters; ++i)
            {
                // Index 8 is never counted as a character still to win.
                if (i != 8)
                {
                    if (GameGlobal.Instance.gameProgress.myProgress.charaters[i] == 0)
                    {
                        isUnlockCharacter = true;
                        break;
                    }
                }
            }

            if (isUnlockCharacter == true)
            {
                winACharButton.SetActive(true);
            }
        }
    }

    public void WinACharButtonClick()
    {

        ViewPresenterManageScreens mPresenterManageScreens = ViewPresenterManageScreens.instance;
        mPresenterManageScreens.ShowScreen(ScreenMainType.WIN_A_CHARACTER);
    }
}
