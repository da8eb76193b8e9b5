using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AIcollection : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "Street" || col.gameObject.tag == "Player" || col.gameObject.tag == "AI") 
			return;
		
		// Loose objects stick to the first child and lose their box collider.
		col.transform.parent = transform.GetChild (0);
		col.transform.GetComponent<BoxCollider> ().enabled = false;

	}

}
