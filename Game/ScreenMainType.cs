/// <summary>
/// Named indices into ViewPresenterManageScreens.screens; the weapon shop (1) and the pause
/// overlay (5) are only reached by number.
/// </summary>
public enum ScreenMainType {
	MAIN_MENU = 0,
	SELECT_CHARACTER = 2,
	WIN_A_CHARACTER = 3,
}
