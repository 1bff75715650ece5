// The leaderboards' part of the scenes: Play Games sign-in at start, the best score sent at game over, the friends table
// on the game-over screen with its leader/* rows and Facebook buttons, and the button that opens the Play Games board.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		static partial void RegisterBoards()
		{
			EngineHost.RegisterPrefab("leader/SomeFriend", () => GuiScene.FriendRow("SomeFriend"));
			EngineHost.RegisterPrefab("leader/SomeFriendMe", () => GuiScene.FriendRow("SomeFriendMe"));
			EngineHost.RegisterPrefab("leader/FacebookConnect", () => GuiScene.FacebookButton("FacebookConnect", "facebook_connect"));
			EngineHost.RegisterPrefab("leader/FacebookLogOut", () => { GameObject b = GuiScene.FacebookButton("FacebookLogOut", "facebook_logout"); b.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => GetLeaderboardsFriends.instance.FacebookLogOut())); return b; });
		}
	}

	public static partial class GuiScene
	{
		static partial void Leaderboards(ViewPresenterManageScreens presenter, GameGUIManager gui)
		{
			// Leaderboards reads GameManager.instance (the match scene, loaded first) and the friends' Facebook permissions.
			GameObject boards = Prefabs.Child(presenter.gameObject, "Leaderboards");
			boards.AddComponent<GetLeaderboardsFriends>();
			boards.AddComponent<Leaderboards>();

			// The friends table shows with the game-over screen.
			gui.endGameLeaderBoard = Prefabs.Child(gui.endGame02, "LeaderBoard");
			GameObject view = Prefabs.Child(gui.endGameLeaderBoard, "Friends");
			view.AddComponent<UIPanel>();
			UIScrollView scroll = view.AddComponent<UIScrollView>();
			scroll.movement = UIScrollView.Movement.Vertical;
			UIGrid grid = Prefabs.Child(view, "Grid").AddComponent<UIGrid>();
			grid.arrangement = UIGrid.Arrangement.Vertical;
			grid.cellHeight = 80f;
			CreateNGUIFriend table = view.AddComponent<CreateNGUIFriend>();
			table.mGrid = grid;
			table.mScrollView = scroll;
			table.mResource = "leader/SomeFriend";

			GameObject button = Prefabs.Child(gui.endGameLeaderBoard, "LeaderboardsButton");
			button.AddComponent<ShowGCLeaderboards>();
			BoardLabel(button, "leaderboards");
		}

		/// <summary>A row of the friends table: name, points and photo.</summary>
		public static GameObject FriendRow(string name)
		{
			var row = new GameObject(name);
			FillFriend fill = row.AddComponent<FillFriend>();
			fill.name = Prefabs.Child(row, "Name").AddComponent<UILabel>();
			fill.points = Prefabs.Child(row, "Points").AddComponent<UILabel>();
			fill.photo = Prefabs.Child(row, "Photo").AddComponent<UITexture>();
			return row;
		}

		/// <summary>The Facebook connect or log-out button under the player's row.</summary>
		public static GameObject FacebookButton(string name, string key)
		{
			var button = new GameObject(name);
			button.AddComponent<UIButton>();
			BoardLabel(button, key);
			return button;
		}

		static void BoardLabel(GameObject parent, string key)
		{
			GameObject label = Prefabs.Child(parent, "Label");
			label.AddComponent<UILabel>().text = key;
			label.AddComponent<localizeUIText>();
		}
	}
}
