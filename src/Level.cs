/*
 * Unlocks the level button at start when its levNo is at most the saved UnLockLevel value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
public int levNo;



public GameObject lockImage;



	void Start ()
	{


	if (levNo <= PlayerPrefs.GetInt ("UnLockLevel")) {
			lockImage.SetActive (false);
			gameObject.GetComponent<Button> ().enabled = true;
				}
	}

	// Update is called once per frame
	void Update ()
	{
	}


}
