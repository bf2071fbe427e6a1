/*
 * Plays a timed intro: after 8 seconds it switches from camera 0 to camera 1 and shows the
 * objective text; 13 seconds later it moves to camera 2 and the second robot; 1.5 seconds after
 * that it hides the panel, calls ChangeBool and enables the player and the canvas.
 */
using UnityEngine;
using System.Collections;

public class ObjManager : MonoBehaviour {
	
	public GameObject[] cams;
	public GameObject[] Robot;
	public GameObject obj_Panel;
	public GameObject[] PlayerAsset;
	public GameObject Canvasobj;
	public GameObject Obj_Text;
	public GameObject smoke;
	private GamStats stat;
	void Start () {
	StartCoroutine("switching");
		// The coroutine started above runs only up to its first wait, so stat is set long before
		// it is used.
		stat = GameObject.FindObjectOfType<GamStats>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator switching(){
	
		yield return new WaitForSeconds(8f);
		cams[0].SetActive(false);
		cams[1].SetActive(true);
		Obj_Text.SetActive(true);
		yield return new WaitForSeconds(13);
		cams[1].SetActive(false);
		cams[2].SetActive(true);
		Robot[0].SetActive(false);
		Robot[1].SetActive(true);
		yield return new WaitForSeconds(1.5f);
		obj_Panel.SetActive(false);
		
		stat.ChangeBool();
		PlayerAsset[0].SetActive(true);
		Canvasobj.SetActive(true);
		if(smoke)
		{
			smoke.SetActive(true);
		}
		
	}
}
