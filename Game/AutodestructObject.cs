using UnityEngine;

/// <summary>
/// Destroys its object mTime seconds after each enable.
/// </summary>
public class AutodestructObject : MonoBehaviour {
	
	public float mTime;
	private float _mTime;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable() {
		_mTime=mTime;
	}
	// Update is called once per frame
	void Update () {
		_mTime-=Time.deltaTime;
		if(_mTime<0 ) {
			// Setting -100 makes sure Destruct runs only once after the timer expires.
			if(_mTime>-100) {
				_mTime=-100;
				Destruct();
			}
		}
	}
	
	public void Destruct() {
		if(gameObject.active) {
			Destroy (gameObject);
		}
	}
}
