/*
 * Clicking records a "ShowPJs" button press in end-game statistics and then opens the character
 * selection screen.
 */
using UnityEngine;

public class ShowPJMenu : MonoBehaviour {

	protected virtual void OnClick () {
		EndGameStatistics.instance.Buttons("ShowPJs");
		
		ViewPresenterManageScreens mViewPresenterManageScreens = ViewPresenterManageScreens.instance;
		mViewPresenterManageScreens.ShowScreen( ScreenMainType.SELECT_CHARACTER , false );
	}
	
	
}
