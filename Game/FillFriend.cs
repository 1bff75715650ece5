using UnityEngine;

/// <summary>
/// The labels and photo of one leaderboard row; CreateNGUIFriend fills them.
/// </summary>
public class FillFriend : MonoBehaviour {
	public new UILabel name;
	public UILabel points;
	public UITexture photo;
}
