/*
 * Types a level's objective into a UI Text one character at a time. Each time the object is
 * enabled, SetObjectiveText picks the message for the loaded scene index, 4 to 13, and starts
 * TypeText. In any other scene nothing is typed and the text stays as it was.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextTyper : MonoBehaviour {

    
    private string message;
    public Text textComp;
    
    public float letterPause = 0.1f;
    private string objective_text = "";
    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Takes the Text on this object, replacing textComp, clears it, then appends one character
    /// every letterPause seconds of scaled time: a 60-character message at 0.1 takes about 6
    /// seconds. While timeScale is 0, typing halts.
    /// </summary>
    IEnumerator TypeText()
    {
        textComp = GetComponent<Text>();
        message = objective_text;
        textComp.text = "";
        foreach (char letter in message.ToCharArray())
        {
            textComp.text += letter;
			Debug.Log("number of times");
            yield return new WaitForSeconds(letterPause);
        }

    }
    void OnEnable(){
		SetObjectiveText();
	} 
    public void SetObjectiveText(){
		// The checks are independent, but the scene index matches at most one, so one coroutine
		// starts.
		if(Application.loadedLevel == 4){
			objective_text = "Hello! Commorade your Mission is to Collect the Hard Drive From Military Base.";
			StartCoroutine(TypeText());
		}
		if(Application.loadedLevel == 5){
			objective_text = "Hello! Captain Find the key to Get Out of the Army Base and Soldiers Equipped with Special Weapons. ";
			StartCoroutine(TypeText());
		}
		if(Application.loadedLevel == 6){
			objective_text = "Your Task is to Destroy Communication Tower and Electric Tower.";
			StartCoroutine(TypeText());
		}
		if(Application.loadedLevel == 7){
			objective_text = "Your Mission is to Rescue the Hostages From Army Soldiers And Be Aware From Search Light.";
			StartCoroutine(TypeText());
		}
		if(Application.loadedLevel == 8){
			objective_text = "Destroy Enemy Tanks And Trucks Loaded With Weapons.";
			StartCoroutine(TypeText());
		}
		if(Application.loadedLevel == 9){
			objective_text = "Clear This Area Surround By Dangerous Terrorist.";
			StartCoroutine(TypeText());
		}
		if(Application.loadedLevel == 10){
			objective_text = "You Have to Retrieve the Chemical Weapons From the Army Base.";
			StartCoroutine(TypeText());
		}
		if(Application.loadedLevel == 11){
			objective_text = "You Have To Clear The Area for Your Army By Killing All The Army Of Enemy.";
			StartCoroutine(TypeText());
		}
		if(Application.loadedLevel == 12){
			objective_text = "Enemy Are Planning To Destroy Your Army Base. Destroy Them All , Before they Destroy your.";
			StartCoroutine(TypeText());
		}
		if(Application.loadedLevel == 13){
			objective_text = "Release your Army Base from the Enenmies by Destroying thier Communication Channel and Killing Their Army.";
			StartCoroutine(TypeText());
		}
		
	}
}
