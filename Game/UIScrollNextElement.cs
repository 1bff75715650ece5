using UnityEngine;
using System.Collections.Generic;

public class UIScrollNextElement : MonoBehaviour {

	private float yValue;

    public List<EventDelegate> upClick = new List<EventDelegate>();
    public List<EventDelegate> downClick = new List<EventDelegate>();

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// yValue holds the last drag delta, so the direction of the final drag frame decides which
	/// list runs on release: positive y runs downClick, negative runs upClick, and zero runs
	/// neither. It is cleared on release, so a later tap with no drag runs neither.
	/// </summary>
	void OnPress(bool pressed){
		if(!pressed){
			if(yValue>0){
				Debug.Log ("up");
				EventDelegate.Execute(downClick);
			}
			else if (yValue<0){
				Debug.Log ("down");
				EventDelegate.Execute(upClick);
			}
			yValue = 0;
		}
	}

	void OnDrag(Vector2 delta){
		yValue = delta.y;
	}
}
