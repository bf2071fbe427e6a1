using UnityEngine;

/// <summary>
/// Stretches this sprite horizontally so an 800x480 design fills the real screen width; x positions
/// scale by the same factor, so on an 800x480 screen nothing changes.
/// </summary>
public class Multires : MonoBehaviour {
	float x;
	float y;
	SpriteRenderer render;

	// Use this for initialization
	void Start () {		
		x = 800.0f;
		y = 480.0f;
		float f = Screen.width;
		float g= Screen.height;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		render = (SpriteRenderer)GetComponent<SpriteRenderer>().GetComponent<Renderer>();
		Vector3 v = Camera.main.WorldToScreenPoint(render.transform.localScale);
		float a = transform.localScale.x;
		float b = transform.localScale.y;
		// Factor is 0.6 times the aspect ratio, e.g. 1920x1080 gives 0.6 * 1.778, about 1.07.
		float c = a  * 480f/ 800f * f / g;
		float d = b  * 800f/ 480f * f / g ;
		transform.localScale = new Vector3(c, transform.localScale.y, transform.localScale.z);
		float vx = transform.localPosition.x  * 480f/ 800f * f / g;
		transform.localPosition = new Vector3(vx, transform.localPosition.y, transform.localPosition.z);
	}
}
