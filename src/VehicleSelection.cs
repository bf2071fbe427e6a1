/*
 * Each frame casts a ray from the mouse through HudCamera for the arrow, back and select buttons.
 * It casts a second ray through the main camera for the dialog buttons, and both act only on the
 * frame the left button is released. selectedVehicle indexes List, and only that entry is shown.
 * Lock state comes from the PlayerPrefs keys Vehicle1 to Vehicle4, and setLocks works it out again
 * every frame for the select button. Buying a vehicle subtracts its price from totalScore and sets
 * that vehicle's key to 1.
 */
using UnityEngine;

public class VehicleSelection : MonoBehaviour {
	
	public Camera HudCamera;
	
	public GameObject leftButton; 
	
	public GameObject rightButton;
	
	public GameObject backButton;

	public GameObject selectButton;

	public GameObject totalEarningTxt;

	public GameObject lockedImage;

	public GameObject cashDialog;

	public GameObject cashDialogButton;

	public GameObject unlockDialog;

	public GameObject unlockDialogYesButton;

	public GameObject unlockDialogNoButton;

	bool isLocked;
	
	public GameObject[] List;
		
	public int Vehicle2Price;
	
	public int Vehicle3Price;
	
	public int Vehicle4Price;
	
	public int selectedVehicle;
	
	RaycastHit hit;
	
	Ray myRay;

	RaycastHit hit2;
	
	Ray myRay2;

	// Use this for initialization
	void Start () {

		isLocked = false;

		// Shown here as " $N ". After a purchase the text is rewritten as " N $".
		totalEarningTxt.transform.GetComponent<TextMesh>().text = " $" + PlayerPrefs.GetInt("totalScore") + " ";

		// Vehicle1 is set to 1 on every start, so index 0 never shows as locked.
		PlayerPrefs.SetInt("Vehicle1", 1);
	}
	
		
	// Update is called once per frame
	void Update () 
	{
		myRay = HudCamera.ScreenPointToRay(Input.mousePosition);
		
		// The hit holds the first collider under the cursor. A release over empty space does
		// nothing.
		if(Physics.Raycast(myRay, out hit) && Input.GetMouseButtonUp(0))
		{
			buttonFunctions(hit);
		}

		myRay2 = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(Physics.Raycast(myRay2, out hit2) && Input.GetMouseButtonUp(0))
		{
			hit2Functions(hit2);
		}

		// Runs after the click handlers, so arrow visibility follows a change in the same frame.
		// With four vehicles the range is 0 to 3.
		setLeftRightButtons(selectedVehicle, 0, List.Length -1);

		// Runs last in the frame, so the isLocked that the select button reads was set at the end
		// of the frame before, for the same selection.
		setLocks();
	}
	
	void buttonFunctions(RaycastHit mhit)
	{
		if(mhit.collider.gameObject == backButton.gameObject)
		{
			Application.LoadLevel("MainMenu");
		}
		
		if(mhit.collider.gameObject == selectButton.gameObject)
		{
			if(isLocked)
			{
				showDialogs();
			}

			else
			{
				// Saved one-based: index 0 is stored as 1.
				PlayerPrefs.SetInt("Vehicle", selectedVehicle+1);
				
				Debug.Log(PlayerPrefs.GetInt("Vehicle"));
				
				Application.LoadLevel("LevelSelection");
			}
		}
		
		if(mhit.collider.gameObject == leftButton.gameObject)
		{
			// Nothing here bounds the index. setLeftRightButtons hides the arrow at each end, and
			// that keeps selectedVehicle inside List.
			selectedVehicle--;
			
			
		
			setAllGameObjectFalse(List);
			
			setGameObjectActive(List, selectedVehicle);
		}
		
		if(mhit.collider.gameObject == rightButton.gameObject)
		{
			selectedVehicle++;
			
			
			setAllGameObjectFalse(List);
			
			setGameObjectActive(List, selectedVehicle);
		}
	}

	void hit2Functions(RaycastHit mhit)
	{
		if(mhit.collider.gameObject == cashDialogButton.gameObject)
		{
			// Drops the cash dialog to y -8 over one second. showDialogs raises it to y -1.24.
			iTween.MoveTo(cashDialog, iTween.Hash("y",-8f, "easeType", iTween.EaseType.easeInBack, "loopType",iTween.LoopType.none, "time", 1f));
		}

		if(mhit.collider.gameObject == unlockDialogYesButton.gameObject)
		{
			// After the purchase, setLocks at the end of this frame finds the vehicle key set to 1
			// and hides the lock image.
			unlockFunction();

			totalEarningTxt.transform.GetComponent<TextMesh>().text = " "+PlayerPrefs.GetInt("totalScore") + " $";

			iTween.MoveTo(unlockDialog, iTween.Hash("y",-8f, "easeType", iTween.EaseType.easeInBack, "loopType",iTween.LoopType.none, "time", 1f));
		}
		if(mhit.collider.gameObject == unlockDialogNoButton.gameObject)
		{
			iTween.MoveTo(unlockDialog, iTween.Hash("y",-8f, "easeType", iTween.EaseType.easeInBack, "loopType",iTween.LoopType.none, "time", 1f));
		}
	}

	void setLeftRightButtons(int number, int min, int max)
	{
		// If min equals max, both later branches run: the left arrow ends up shown and the right
		// arrow hidden.
		if(number != min && number != max)
		{
			rightButton.SetActive(true);
			
			leftButton.SetActive(true);
		}
		
		if(number == min)
		{
			leftButton.SetActive(false);
			
			rightButton.SetActive(true);
		}
		
		if(number == max)
		{
			rightButton.SetActive(false);
			
			leftButton.SetActive(true);
		}
	}

	/// <summary>
	/// Cash that covers the price raises the unlock dialog, else the cash dialog opens. The unlock
	/// dialog rises to y -1 here and drops to y -8 when closed.
	/// </summary>
	void showDialogs()
	{
			// Example: selectedVehicle 1, totalScore 500, Vehicle2Price 300 and Vehicle2 0 raise
			// the unlock dialog. A totalScore of 200 raises the cash dialog instead.
			if(selectedVehicle == 1 && PlayerPrefs.GetInt("totalScore") >= Vehicle2Price && PlayerPrefs.GetInt("Vehicle2") == 0)
			{
				iTween.MoveTo(unlockDialog, iTween.Hash("y",-1f, "easeType", iTween.EaseType.easeOutBack, "loopType",iTween.LoopType.none, "time", 1f));
			}

			else if (selectedVehicle == 2 && PlayerPrefs.GetInt("totalScore") >= Vehicle3Price && PlayerPrefs.GetInt("Vehicle3") == 0)
			{
				iTween.MoveTo(unlockDialog, iTween.Hash("y",-1f, "easeType", iTween.EaseType.easeOutBack, "loopType",iTween.LoopType.none, "time", 1f));
			}

			else if (selectedVehicle == 3 && PlayerPrefs.GetInt("totalScore") >= Vehicle4Price && PlayerPrefs.GetInt("Vehicle4") == 0)
			{
				iTween.MoveTo(unlockDialog, iTween.Hash("y",-1f, "easeType", iTween.EaseType.easeOutBack, "loopType",iTween.LoopType.none, "time", 1f));
			}

			else
			{
				iTween.MoveTo(cashDialog, iTween.Hash("y",-1.24f, "easeType", iTween.EaseType.easeOutBack, "loopType",iTween.LoopType.none, "time", 1f));
			}
	}

	void unlockFunction()
	{
			// Each branch checks the price again before subtracting, so the score cannot go below
			// 0. selectedVehicle does not change, so at most one branch runs.
			if(selectedVehicle == 1 && PlayerPrefs.GetInt("totalScore") >= Vehicle2Price)
			{
				PlayerPrefs.SetInt("totalScore",PlayerPrefs.GetInt("totalScore") - Vehicle2Price );

				PlayerPrefs.SetInt("Vehicle2", 1);

				isLocked = true;
			}

			if(selectedVehicle == 2 && PlayerPrefs.GetInt("totalScore") >= Vehicle3Price)
			{
				PlayerPrefs.SetInt("totalScore",PlayerPrefs.GetInt("totalScore") - Vehicle3Price );

				PlayerPrefs.SetInt("Vehicle3", 1);

				isLocked = true;
			}
			if(selectedVehicle == 3 && PlayerPrefs.GetInt("totalScore") >= Vehicle4Price)
			{
				PlayerPrefs.SetInt("totalScore",PlayerPrefs.GetInt("totalScore") - Vehicle4Price );
				
				PlayerPrefs.SetInt("Vehicle4", 1);

				isLocked = true;
			}
	}

	void setLocks()
	{
		// Clearing first and then setting means the image and flag show only the current index.
		// Indices above 3 never count as locked.
		lockedImage.SetActive(false);
		isLocked = false;
		
		if(selectedVehicle == 0  &&      PlayerPrefs.GetInt("Vehicle1") == 0)
		{
			lockedImage.SetActive(true); 
			isLocked = true;
		}
		
		if(selectedVehicle == 1  &&      PlayerPrefs.GetInt("Vehicle2") == 0)
		{
			lockedImage.SetActive(true); 
			isLocked = true;
		}

		if(selectedVehicle == 2 &&      PlayerPrefs.GetInt("Vehicle3") == 0)
		{
			lockedImage.SetActive(true); 
			isLocked = true;
		}

		if(selectedVehicle == 3 &&      PlayerPrefs.GetInt("Vehicle4") == 0)
		{
			lockedImage.SetActive(true); 
			isLocked = true;
		}
	}
	
	/// <summary>
	/// Paired with setGameObjectActive so that only the selected vehicle model stays visible.
	/// </summary>
	void setAllGameObjectFalse(GameObject[] mlist)
	{
		for(int i = 0; i < mlist.Length; i++)
		{
			mlist[i].gameObject.SetActive(false);
		}
	}
	
	void setGameObjectActive(GameObject[] mlist, int n)
	{
		mlist[n].gameObject.SetActive(true);
	}
}
