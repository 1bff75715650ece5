/*
 * Destruct moves the object up to _parent's parent, so _parent must not be null. After one frame
 * and one more second, it puts the object back under _parent at zero local position and rotation;
 * the object is never deactivated.
 */
using UnityEngine;
using System.Collections;

public class AutodestructSound : MonoBehaviour {
	
	public bool destructWhenFhinish;
	float mTime=1f;
	// Use this for initialization
	void Start () {
	
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable() {
		
	}
	
	public void Destruct(Transform _parent=null) {
		transform.parent=_parent.parent;
		StartCoroutine(_Destruct(_parent));
	}
	
	IEnumerator _Destruct(Transform _parent=null) {
		yield return null;
		
		yield return new WaitForSeconds(1f);
		
		transform.parent=_parent;
		
		transform.localPosition=new Vector3(0,0,0);
		transform.localRotation=Quaternion.identity;
	}
	
}
