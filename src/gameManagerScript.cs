/*
 * Runs a level. At start it applies the saved sound setting and ball material, shows the AI
 * opponents except on level 0, and starts a countdown and a running score. It then freezes time
 * behind the level text panel until the ok button resumes play. The player's collection script
 * calls GameOver on an AI hit, and Update calls Complete once the countdown reaches zero. Both
 * save the high score, show a panel, add unsaved coins to TotalEarning and freeze time. UI buttons
 * are routed through GamePlay by the pressed object's name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gameManagerScript : MonoBehaviour {

	public static gameManagerScript instance;
	public GameObject player, ball;
	public Material[] playerBallMaterial;
	public GameObject[] AI;
	public collection Playercollectionscript;
	public int score,time;
	public Text  scoreText, scoreTextForComplete,earningTextForComplete,timeText;
	public GameObject notEnoughC,completePanel, gameOverPanel, pausePanel, loadingPanel, levelTextPanel;
	/// <summary>
	/// Guards Update so that Complete runs only once when time runs out.
	/// </summary>
	bool failBool = true;
	/// <summary>
	/// Holds the part of currentScore already added to TotalEarning, so repeated EarningUpdate
	/// calls add only the difference.
	/// </summary>
	int savedEarning;

	void Start ()
	{
		instance = this;
		Time.timeScale = 1f;
		if(PlayerPrefs.GetInt("Sound") == 0)
		{
			AudioListener.pause = true;
		}
		else
		{
			AudioListener.pause = false;
		}
		ball.GetComponent<MeshRenderer> ().material = playerBallMaterial [PlayerPrefs.GetInt ("CarSelect")];

		if (PlayerPrefs.GetInt ("SelectedLevel") == 0) {
			for (int i = 0; i < AI.Length; i++) {
				AI [i].SetActive (false);
			}
		} else {
			for (int i = 0; i < AI.Length; i++) {
				AI [i].SetActive (true);
			}
			}



		Playercollectionscript = player.GetComponent<collection> ();

		timeText.text = time.ToString ();
		// InvokeRepeating follows scaled time, so both counters stop while timeScale is 0,
		// including during the opening panel.
		InvokeRepeating ("TimeRun", 1f, 1f);
		// The score rises by 1 every 0.1 seconds, which is about 10 per second.
		InvokeRepeating ("ScoreRun", 1f, 0.1f);

		levelTextPanel.SetActive(true);
		Time.timeScale = 0f;



	}

	void TimeRun()
	{
		time -= 1;
		timeText.text = time.ToString ();
	}

	void ScoreRun()
	{
		score += 1;
		scoreText.text = score.ToString ();
	}

	public void Complete ()
	{

		AdsManager.Instance.OnGameComplete ();
		scoreTextForComplete.text = score.ToString ();

		if (PlayerPrefs.GetInt ("HighScore") <= score) {
			PlayerPrefs.SetInt ("HighScore", score);
		}

		earningTextForComplete.text = Playercollectionscript.currentScore.ToString ();
		completePanel.SetActive(true);
		EarningUpdate ();
		Time.timeScale = 0;
	}
	public void GameOver ()
	{
		scoreTextForComplete.text = score.ToString ();

		if (PlayerPrefs.GetInt ("HighScore") <= score) {
			PlayerPrefs.SetInt ("HighScore", score);
		}
			
		earningTextForComplete.text = Playercollectionscript.currentScore.ToString ();
		gameOverPanel.SetActive(true);
		EarningUpdate ();
		Time.timeScale = 0;
	}

	public void ReviveBtn()
	{
		// Reviving costs 300 saved coins, so 450 leaves 150. It also re-enables the player's child
		// that was hidden by the AI collision.
		if (PlayerPrefs.GetInt("TotalEarning") >= 300) {
			Time.timeScale = 1;
			player.transform.GetChild(0).gameObject.SetActive(true);
			gameOverPanel.SetActive (false);
			PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") - 300);
		} else {
			notEnoughC.SetActive (true);
			Invoke ("NotEC", 2f);
		}
	}

	void NotEC()
	{
		notEnoughC.SetActive (false);
	}

	void Update ()
	{

		if (time <= 0 & failBool == true) {
			Complete ();
			failBool = false;
		}
	}

	public void GamePlay (GameObject B)
	{
		if (B.name == "pause") {
			AdsManager.Instance.OnGamePause ();
			pausePanel.SetActive(true);
			Time.timeScale = 0;
			AudioListener.pause = true;

		} else if (B.name == "resume") {
			
			Time.timeScale = 1;
			pausePanel.SetActive(false);
			AudioListener.pause = PlayerPrefs.GetInt ("Sound") == 0;
		} 
		else if (B.name == "home") {
			AdsManager.Instance.OnHomeButton ();

			loadingPanel.SetActive (true);
			SceneManager.LoadScene ("Menu");
		}
		else if (B.name == "restart") {
			AdsManager.Instance.OnReplayButton ();

			loadingPanel.SetActive (true);
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
		 else if (B.name == "next") {
			AdsManager.Instance.OnNextButton ();

			loadingPanel.SetActive (true);
			PlayerPrefs.SetInt ("SelectedLevel", PlayerPrefs.GetInt ("SelectedLevel") + 1);
			SceneManager.LoadScene ("GamePlay" );
		} 
		else if(B.name == "ok")
		{
			Time.timeScale = 1;
			levelTextPanel.SetActive(false);

		}
	}

	/// <summary>
	/// Called by both Complete and GameOver, adding this run's coins not yet saved to the saved total.
	/// </summary>
	public void EarningUpdate ()
	{
		
			// With 20 coins collected and 0 saved, GameOver adds 20. A later Complete with 35
			// coins then adds only 15.
			PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") + Playercollectionscript.currentScore - savedEarning);
			savedEarning = Playercollectionscript.currentScore;



	}

}
