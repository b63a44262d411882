/*
 * Checks each frame whether the level is solved. It clears every Cube piece and ConnectionEnd,
 * then re-traces each path from its ConnectionStart, stepping Cell.next until it returns false.
 * Once every end is satisfied, it flags the level title and starts a one-second wait before
 * loading the next scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ConnectionManager : MonoBehaviour {

	IEnumerator nextLevel;


	void Awake()
	{
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("Cube"))
			g.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
		
	}

	// Update is called once per frame
	void Update () {

		// Cleared first so that only cells reached by this frame's trace stay drawn.
		foreach (GameObject g in GameObject.FindGameObjectsWithTag ("Cube")) {
			g.GetComponent<Connection> ().active = false;
			g.GetComponent<Connection> ().color = null;
			g.GetComponent<MeshRenderer> ().enabled = false;
			Material[] mats = g.transform.GetChild (0).GetComponent<MeshRenderer> ().sharedMaterials;
			mats [1] = GetComponent<Circuit> ().noGLow;

			g.transform.GetChild (0).GetComponent<MeshRenderer> ().sharedMaterials = mats;
	
		}

		foreach (GameObject g in GameObject.FindGameObjectsWithTag ("ConnectionEnd")) 
			g.GetComponent<ConnectionEnd> ().satisfied = false;
		
		foreach (GameObject g in GameObject.FindGameObjectsWithTag ("ConnectionStart")) {
			ConnectionStart c = g.GetComponent<ConnectionStart> ();
			Cell next = c.start;
			Cell temp;
			while (next.next(c,out temp))
				next = temp;
		}


		foreach (GameObject g in GameObject.FindGameObjectsWithTag ("ConnectionEnd")) {
			if (!g.GetComponent<ConnectionEnd> ().satisfied)
				return;
		}
		// Makes Fade show the title image on the scene loaded next.
		Fade.firstTime = true;


		nextLevel = next (1f);
		StartCoroutine (nextLevel);

	}

	// wait and switch to next scene
	private IEnumerator next(float waitTime)
	{

		yield return new WaitForSeconds (waitTime);
		// Build index 9 wraps to scene 0; any other goes on to the next build index.
		if (SceneManager.GetActiveScene().buildIndex == 9) {
			SceneManager.LoadScene (0);
		} else {
			SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex + 1);
		}

	}
}
