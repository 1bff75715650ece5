using UnityEngine;

public class JoyAxisNGUIButton : MonoBehaviour {
	
	public enum JoyAxis{
		
		Up, Down, Left, Right
	};

	public JoyAxis axis;
	float isPressed = 0;
	string axisName = "Vertical";
	float repeatPressed = .6f;


	float direction = 1;
	
	void Start(){
		
		if(axis == JoyAxis.Up)
		{
			direction = 1;
		}
		
		if(axis == JoyAxis.Down)
		{
			direction = -1;
		}
		
		if(axis == JoyAxis.Right)
		{
			direction = 1;
		}
		if(axis == JoyAxis.Left)
		{
			direction = -1;
		}
		if(axis == JoyAxis.Up)
		{
			axisName = "Vertical";
		}
		
		if(axis == JoyAxis.Down)
		{
			axisName = "Vertical";
		}
		
		if(axis == JoyAxis.Right)
		{
			axisName = "Horizontal";
		}
		if(axis == JoyAxis.Left)
		{
			axisName = "Horizontal";
		}
		
	}
	
	void Update () {
		
		if(Application.platform == RuntimePlatform.tvOS) return;
		
		if(Input.GetAxisRaw(axisName)*direction > .1f){
			
			
			GetComponent<UIButtonColor>().SetState(UIButtonColor.State.Pressed, false);
			isPressed++;
			if(isPressed*Time.deltaTime >= repeatPressed){
				
				isPressed= 3;
				repeatPressed=.2f;
			}
		}else{
			if(isPressed >0){
				
				GetComponent<UIButtonColor>().SetState(UIButtonColor.State.Normal, false);
			}
			isPressed=0;
		
			repeatPressed=.6f;
		}
		
		if(isPressed == 3 && Input.GetAxisRaw(axisName)*direction > .1f){
			
			EventDelegate.Execute(GetComponent<UIButton>().onClick);
			
		}
		
		
	
	}
}
