/*
 * Plays animations on this object's Animator in response to joystick move and move-end events from
 * the joystick named "New joystick". Handlers subscribe in OnEnable and unsubscribe on disable or
 * destroy. A sideways flag, set by horizontal input and cleared on release, stops a sideways walk
 * from switching to the forward walk until the stick is let go.
 */
using UnityEngine;

public class GUIFirstDirect : MonoBehaviour {
	
	
	private EasyJoystick joystick;
	public string WalkAnimation;	
	public string IdleAnimation;
	public string LeftWalk;
	public string RightWalk;
	
	
	bool isWalkingSideways;
    void Start() {
	        joystick = GameObject.Find("New joystick").GetComponent<EasyJoystick>();
   }

	void OnEnable(){
		EasyJoystick.On_JoystickMove += On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
	}
	void OnDisable()
	{
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}
	void OnDestroy()
	{
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}
	
	void On_JoystickMoveEnd(MovingJoystick move)
	{
		
		if(move.joystickName == "New joystick")
		{
 			
			// This is the only place the sideways lock is cleared.
			isWalkingSideways=false;
			 GetComponent<Animator>().Play (IdleAnimation);
		}
	}
	void On_JoystickMove(MovingJoystick move)
	{
		if(move.joystickName == "New joystick")
		{		
			// Vertical input wins first, so axis (0.5, 0.5) plays the forward walk unless already
			// sideways; when sideways with a nearly centred x, nothing new plays.
			if (Mathf.Abs(move.joystickAxis.y) >0.1f && !isWalkingSideways) 
			{
				GetComponent<Animator>().Play (WalkAnimation);
			}
			else if(move.joystickAxis.x > 0.1f)
			{
				isWalkingSideways=true;
				GetComponent<Animator>().Play (RightWalk);
			}
			else if(move.joystickAxis.x < -0.1f)
			{
				isWalkingSideways=true;
				GetComponent<Animator>().Play (LeftWalk);
			}
		}
	}
	void OnGUI () {}
     }
