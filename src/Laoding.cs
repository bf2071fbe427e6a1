using UnityEngine;

/// <summary>
/// Loading screen on the loading prefab: loads the level that the level selection hands it.
/// </summary>
public class Laoding : MonoBehaviour {

	public void loadLevelName(int levelIndex)
	{
		Application.LoadLevel(levelIndex);
	}
}
