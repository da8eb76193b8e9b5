/*
 * Handles the player's collisions. Hitting an AI-tagged object hides the player's first child and
 * the AI, then ends the game two seconds later. Any other object not tagged Street is picked up
 * for points.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class collection : MonoBehaviour
{
	public int currentScore;
	public Text scoreText;
	public gameManagerScript gameManageer;
	public GameObject partical;

	public AudioSource audioS;
	public AudioClip collectionClip;
	// Use this for initialization
	void Start ()
	{
		currentScore = 0;
		scoreText.text = currentScore.ToString ();
	}
		
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "AI") {
			Instantiate (partical, transform.position, transform.rotation);

			transform.GetChild (0).gameObject.SetActive (false);
			col.gameObject.SetActive (false);

			StartCoroutine (gameoverrevive ());
		} else if (col.gameObject.tag == "Street") {

		} else {
			audioS.PlayOneShot (collectionClip);

			col.transform.parent = transform.GetChild (0);
			col.transform.GetComponent<BoxCollider> ().enabled = false;

			// Each pickup adds 5, so three pickups show 15.
			currentScore += 5;
			scoreText.text = currentScore.ToString ();
		}
	}

	IEnumerator complete ()
	{
		yield return new WaitForSeconds (2);
		gameManageer.Complete ();

	}
	IEnumerator gameoverrevive ()
	{
		// WaitForSeconds uses scaled time, so a pause with timeScale 0 delays GameOver.
		yield return new WaitForSeconds (2);
		gameManageer.GameOver ();

	}

}
