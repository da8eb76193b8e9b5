/*
 * Shows or hides a car's lock image and buy button from saved unlock flags when the object wakes.
 * On the first run, when the UnLockCar0 key is missing, it saves car 0 as unlocked and cars 1 to 9
 * as locked. It then reads the flag for this object's carNo and, when that flag equals 1, hides
 * both the lock image and the buy button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class carlock :MonoBehaviour {
	public int carNo;

	public GameObject lockImage,buyBtn;






	private void Awake()
		

	{
		// Only UnLockCar0 is checked, so once it exists the other nine flags are left as they are.
		if (!PlayerPrefs.HasKey("UnLockCar0"))
		{PlayerPrefs.SetInt ("UnLockCar0", 1);
			PlayerPrefs.SetInt ("UnLockCar1", 0);
			PlayerPrefs.SetInt ("UnLockCar2", 0);
			PlayerPrefs.SetInt ("UnLockCar3", 0);
			PlayerPrefs.SetInt ("UnLockCar4", 0);
			PlayerPrefs.SetInt ("UnLockCar5", 0);
			PlayerPrefs.SetInt ("UnLockCar6", 0);
			PlayerPrefs.SetInt ("UnLockCar7", 0);
			PlayerPrefs.SetInt ("UnLockCar8", 0);
			PlayerPrefs.SetInt ("UnLockCar9", 0);

		
		}



		// carNo is matched as text, so any number outside 0 to 9 falls to default and leaves the
		// lock and buy button showing.
		switch (carNo.ToString()) {

		case "0":  if (PlayerPrefs.GetInt ("UnLockCar0") == 1) 
			{
			lockImage.SetActive (false); buyBtn.SetActive(false);
		} 
			break;
		case "1":  if (PlayerPrefs.GetInt ("UnLockCar1") == 1) {	 lockImage.SetActive (false);
				buyBtn.SetActive(false);}
			break;
		case "2":  if (PlayerPrefs.GetInt ("UnLockCar2") == 1) {	 lockImage.SetActive (false);
				buyBtn.SetActive(false);}
			break;
		case "3":  if (PlayerPrefs.GetInt ("UnLockCar3") == 1) {	lockImage.SetActive (false); 
				buyBtn.SetActive(false);}
			break;
		case "4":  if (PlayerPrefs.GetInt ("UnLockCar4") == 1) {	lockImage.SetActive (false); 
				buyBtn.SetActive(false);}
			break;
		case "5":  if (PlayerPrefs.GetInt ("UnLockCar5") == 1) {	lockImage.SetActive (false);
				buyBtn.SetActive(false);}
			break;
		case "6":  if (PlayerPrefs.GetInt ("UnLockCar6") == 1) {	lockImage.SetActive (false);
				buyBtn.SetActive(false);}
			break;
		case "7":  if (PlayerPrefs.GetInt ("UnLockCar7") == 1) {	lockImage.SetActive (false);
				buyBtn.SetActive(false);}
			break;
		case "8":  if (PlayerPrefs.GetInt ("UnLockCar8") == 1) {lockImage.SetActive (false); 
				buyBtn.SetActive(false);}
			break;
		case "9":  if (PlayerPrefs.GetInt ("UnLockCar9") == 1) {lockImage.SetActive (false);
				buyBtn.SetActive(false);}
			break;
		default:
			break;
		}






	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	
	}

}
