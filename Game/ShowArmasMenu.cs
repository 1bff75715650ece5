/*
 * On click, records "ShowWeapons" while in game or "TryWeapons" at game end, then shows screen 1
 * through the presenter.
 */
using UnityEngine;

public class ShowArmasMenu : MonoBehaviour {


	protected virtual void OnClick(){

		if(GameManager.instance.gameState == GameManager.GameState.InGame){
			EndGameStatistics.instance.Buttons("ShowWeapons");
		}
		if(GameManager.instance.gameState == GameManager.GameState.EndGame){
			EndGameStatistics.instance.Buttons("TryWeapons");
		}


		ViewPresenterManageScreens mPresenter = ViewPresenterManageScreens.instance;
		mPresenter.ShowScreen(1, false);

	}
}
