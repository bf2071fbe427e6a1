// Small working replacement for the EasyJoystick on-screen stick, as far as GUIFirstDirect uses it: each
// frame that the host's stick (the "Horizontal" and "Vertical" axes) is off centre raises On_JoystickMove,
// and On_JoystickMoveEnd is raised once when it comes back; both carry this object's name.
using System;
using UnityEngine;

public class MovingJoystick
{
	public string joystickName;
	public Vector2 joystickAxis;
}

public class EasyJoystick : MonoBehaviour
{
	public static event Action<MovingJoystick> On_JoystickMove;
	public static event Action<MovingJoystick> On_JoystickMoveEnd;

	bool moving;

	void Update()
	{
		MovingJoystick move = new MovingJoystick { joystickName = name, joystickAxis = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")) };
		if (move.joystickAxis.x != 0 || move.joystickAxis.y != 0)
		{
			moving = true;
			if (On_JoystickMove != null) On_JoystickMove(move);
		}
		else if (moving)
		{
			moving = false;
			if (On_JoystickMoveEnd != null) On_JoystickMoveEnd(move);
		}
	}
}
