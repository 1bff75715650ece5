using UnityEngine;

public class ShowCoins : MonoBehaviour {

	UILabel mLabel;
	UITweener mTween;
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Subscribes on every enable and unsubscribes on disable.
	/// </summary>
	void OnEnable (){
		mLabel = GetComponent<UILabel>();
		mLabel.text = GameGlobal.Instance.gameProgress.myProgress.totalCoins + string.Empty;
		mTween = GetComponent<UITweener>();
		// The tween is off until the coin count changes.
		mTween.enabled = false;
		GameManager.instance.CoinsChanged += OnCoinsChanged;
	}

	void OnDisable(){
		GameManager.instance.CoinsChanged -= OnCoinsChanged;
	}

	void OnCoinsChanged (int coins){
		mLabel.text = coins + string.Empty;
		mTween.ResetToBeginning();
		mTween.PlayForward();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
