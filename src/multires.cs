/*
 * On start, forces landscape orientation, then widens or narrows the object's local x scale and x
 * position by the screen aspect divided by the 800x480 design aspect.
 */
using UnityEngine;

public class Multires : MonoBehaviour {
	float designWidth;
	float designHeight;

	// Use this for initialization
	void Start () {		
		designWidth = 800.0f;
		designHeight = 480.0f;
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		// For example, on a 1920x1080 screen the factor is 480/800*1920/1080 ≈ 1.067.
		float scaleX = transform.localScale.x * designHeight / designWidth * screenWidth / screenHeight;
		transform.localScale = new Vector3(scaleX, transform.localScale.y, transform.localScale.z);
		float positionX = transform.localPosition.x * designHeight / designWidth * screenWidth / screenHeight;
		transform.localPosition = new Vector3(positionX, transform.localPosition.y, transform.localPosition.z);
	}
}
