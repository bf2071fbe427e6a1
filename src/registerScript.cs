/*
 * Mirrors the name field into the "name" PlayerPrefs key each frame, with "Guest" as fallback, and
 * loads scenes by build index from two button handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class registerScript : MonoBehaviour
{
    public string name;
    public InputField myname;
    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetString ("name", "Guest");
    }

    void Update()
    {
        name = myname.text;

        // An empty field still writes "Guest", so the stored name is never empty.
        if (name == string.Empty)
        {
            PlayerPrefs.SetString("name", "Guest");
        }
        else
        {
            PlayerPrefs.SetString("name", name);
        }

    }

    public void OnBtnNext()
    {
        Application.LoadLevel(2);
    }
    public void OnBtnBack()
    {
        Application.LoadLevel(0);
    }
}
