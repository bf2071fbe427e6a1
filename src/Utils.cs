/*
 * Maps coordinates from an 800x480 design space onto the current screen's pixel size.
 */
using UnityEngine;

public class Utils  {
	public static float getX(float valX)
	{
		float x = (valX / 800.0f)*100;
		return (x/100.0f) * Screen.width;
	}
	
	public static float getY(float valY)
	{
		float y = (valY / 480.0f)*100;
		return (y/100.0f) * Screen.height;
	}
}
