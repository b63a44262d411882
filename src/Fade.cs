/*
 * Shows the scene name on a title image when firstTime is set, fades it out, then calls
 * LevelEntry.enterScene; the Jump button reloads the current scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class Fade : MonoBehaviour {
	private string sceneName;
	/// <summary>
	/// Static so it survives the scene load; ConnectionManager sets it and FadeOut clears it.
	/// </summary>
	public static bool firstTime = false;

	public float timeBeforeFade;
	public float fadeTime;
	public GameObject LevelTitlePreFab;
	private GameObject levelTitle;
	private Image levelTitleImage;
	private Text textUI;
	private YieldInstruction fadeInstruction = new YieldInstruction();

	void Start()
	{
        // get our scene name
		sceneName = SceneManager.GetActiveScene().name;

		if (firstTime) {
			levelTitle = Instantiate<GameObject> (LevelTitlePreFab);
			levelTitleImage = levelTitle.GetComponent<Image> ();
			textUI = levelTitle.GetComponentInChildren<Text> ();
			textUI.text = sceneName;
			StartCoroutine (FadeOut (levelTitleImage));
		}
     

	}

	void Update()
	{
        if (Input.GetButtonDown ("Jump")) {
			SceneManager.LoadScene (sceneName);
		}

	}

	private IEnumerator FadeOut(Image image)
	{
        // now fade the level title test
        yield return new WaitForSeconds (timeBeforeFade);
		float elapsedTime = 0f;
		Color c = image.color;
		while (elapsedTime < fadeTime) {
			yield return fadeInstruction;
			elapsedTime += Time.deltaTime;
			// With fadeTime 2, after 0.5 s alpha is 1 - 0.25 = 0.75; Clamp01 holds 0 on an
			// overshooting last frame.
			c.a = 1f - Mathf.Clamp01 (elapsedTime / fadeTime);
			image.color = c;
		}
		// destroy this image
		
		Destroy (levelTitle);
		firstTime = false;
		gameObject.GetComponent<LevelEntry> ().enterScene ();

	}
}
