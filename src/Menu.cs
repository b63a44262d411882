/*
 * Menu buttons load intro or quit the application. On intro, Update starts LevelEntry's talk
 * coroutine while talk is set. Any key clears the animator's talk flag and loads the next build
 * index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {
	private string sceneName;
	private bool talk;
	private bool coRot;
	private Animator animator;
	private LevelEntry levelEntry;


		
	public void PlayGame()
	{
		SceneManager.LoadScene ("intro");
	}
		
	public void Quit()
	{
		Application.Quit ();
		Debug.Log ("Quit!");
	}

	void Start()
	{
		Scene scene = SceneManager.GetActiveScene ();
		sceneName = scene.name;

		// animator is only found on intro; Update only uses it there.
		if (sceneName == "intro") {
			animator = gameObject.GetComponentInChildren<Animator> ();
		}

		levelEntry = gameObject.GetComponent<LevelEntry> ();
	}


	void Update()
	{
		if (sceneName == "intro") {
			if (talk) {
				int sec = Random.Range (2, 5);
				StartCoroutine (levelEntry.PlayAnimation (sec));
			}               

			if (Input.anyKey) {
				talk = false;
                animator.SetBool ("talk", talk);
				SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
		
			}
		}

	}

}
