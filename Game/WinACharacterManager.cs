/*
 * Runs the win-a-character screen. Update reads charPrice from the global settings every frame and
 * enables the purchase button only when the coin total covers it. A purchase picks a random
 * character whose entry is 0, skipping index 8. It then switches to the character select screen
 * and centres that character once the screen transition reports opaqueFinished.
 */
using UnityEngine;

public class WinACharacterManager : MonoBehaviour {

    public UIButtonColor purchaseButton;

    /// <summary>
    /// The value 500 applies only until the first Update copies the global price.
    /// </summary>
    float charPrice = 500;
    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        charPrice = GameGlobal.Instance.global.charPrice;
        if (GameGlobal.Instance.gameProgress.myProgress.totalCoins < charPrice)
        {
            purchaseButton.SetState(UIButtonColor.State.Disabled, true);
        }
        else
        {
            purchaseButton.SetState(UIButtonColor.State.Normal, true);
        }
	}


    public void PurcahseRandomCharacter()
    {
        // Guards against purchases made before the button state updates.
        if (GameGlobal.Instance.gameProgress.myProgress.totalCoins < charPrice)
            return;

        EndGameStatistics.instance.SendWinACharacter();

        bool isUnlockCharacter = false;
        int radomCharacter = -1;
        // Draws repeatedly until the draw hits a character with value 0 that is not index 8. At
        // least one such character must exist for the loop to end.
        while (isUnlockCharacter == false)
        {
            radomCharacter = Random.Range(0, GameGlobal.Instance.gameProgress.totalCharacters);
            int maxValue = GameGlobal.Instance.gameProgress.totalCharacters - 1;
            radomCharacter = Mathf.Clamp(radomCharacter, 0, maxValue);
            if (radomCharacter != 8)
            {
                if (GameGlobal.Instance.gameProgress.myProgress.charaters[radomCharacter] == 0)
                {
                    isUnlockCharacter = true;
                    break;
                }
            }
        }

        ViewPresenterManageScreens mPresenterManageScreens = ViewPresenterManageScreens.instance;
        mPresenterManageScreens.ShowScreen(ScreenMainType.SELECT_CHARACTER);

        // The handler captures radomCharacter and passes it plus one, so character 3 is centred as
        // item 4.
        mPresenterManageScreens.opaqueFinished += (object _sender, System.EventArgs _args) =>
        {
            Debug.Log("opaqueFinished");
            PJGUIManager.instance.ForceCenter(radomCharacter + 1, 0.1f,true);
        };
    }
   

    public void BackButton()
    {
        ViewPresenterManageScreens mPresenterManageScreens = ViewPresenterManageScreens.instance;
        mPresenterManageScreens.ShowScreen(ScreenMainType.MAIN_MENU, true);
    }
}
