using UnityEngine;

public class ShowContinuePrice : MonoBehaviour {

	public bool onlyPrice = true;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnEnable() { 
		// The price is 10 coins per weapon level; level 3 costs 30.
		int mValue = GameManager.instance.weaponLevel * 10;
		string mTrans = GameGlobal.Instance.mTranslate.Localize("pay_coins");
		// "xxx" in the localized text is replaced by the price.
		mTrans = mTrans.Replace("xxx", string.Empty + mValue);

		if (onlyPrice){
			GetComponent<UILabel> ().text = mValue + string.Empty;
		}else {
			GetComponent<UILabel> ().text = mTrans;
		}
	}
}
