/*
 * Lets an input axis press an NGUI button, with key repeat. Start turns the chosen direction into
 * an axis name and a sign. Update shows the button pressed while the axis is held past 0.1 in that
 * direction, and invokes its onClick whenever the frame counter equals 3.
 */
using UnityEngine;

public class JoyAxisNGUIButton : MonoBehaviour {
	
	public enum JoyAxis{
		
		Up, Down, Left, Right
	};

	public JoyAxis axis;
	float pressedFrames = 0;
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
		
		// The axis is not polled on tvOS.
		if(Application.platform == RuntimePlatform.tvOS) return;
		
		if(Input.GetAxisRaw(axisName)*direction > .1f){
			
			
			GetComponent<UIButtonColor>().SetState(UIButtonColor.State.Pressed, false);
			pressedFrames++;
			// Held time is estimated as frames times the current deltaTime. At 60 fps the first
			// click fires on frame 3 and the second after about 36 frames (0.6 s). After that one
			// fires about every 9 frames, since the counter restarts at 3 and the threshold drops
			// to 0.2 s.
			if(pressedFrames*Time.deltaTime >= repeatPressed){
				
				pressedFrames= 3;
				repeatPressed=.2f;
			}
		}else{
			// On release, the Normal state is set only if the button was pressed, and the repeat
			// delay goes back to 0.6 s.
			if(pressedFrames >0){
				
				GetComponent<UIButtonColor>().SetState(UIButtonColor.State.Normal, false);
			}
			pressedFrames=0;
		
			repeatPressed=.6f;
		}
		
		if(pressedFrames == 3 && Input.GetAxisRaw(axisName)*direction > .1f){
			
			EventDelegate.Execute(GetComponent<UIButton>().onClick);
			
		}
		
		
	
	}
}
