/*
 * Runs a talking character overlay when a level starts. When animate is set, it spawns the
 * animation UI and shows infoText except on intro. It then sets the Animator's talk flag and adds
 * an AudioSource to the main camera. Start does this only on intro and Level Zero; other levels
 * get it when Fade calls enterScene. While talking, PlayAnimation plays a random sound and pauses
 * the animation for 15 to 29 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelEntry : MonoBehaviour {

	[SerializeField]
	private AudioClip[] TalkSound;

	public GameObject AnimationUIPreFab;
	private GameObject AnimationUI;
	private GameObject MainCamera;
	private GameObject Circuit;
	[SerializeField]
	private string infoText;
	private Text textUI;
	private Audio audioScript;

	/// <summary>
	/// Set in the inspector; when false neither entry path creates the UI, animator or audio
	/// source.
	/// </summary>
	public bool animate = false;
	private bool talk = false;
	private bool isPlaying = false;
	private bool isReading = false;
	private Animator animator;
	private AudioSource source;

	void Start()
	{
		if (SceneManager.GetActiveScene().name == "intro" || SceneManager.GetActiveScene().name == "Level Zero") {
			MainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
			Circuit = GameObject.FindGameObjectWithTag ("Circuit");
			audioScript = Circuit.GetComponent<Audio> ();
			if (animate) {
				AnimationUI = Instantiate<GameObject> (AnimationUIPreFab);
				animator = AnimationUI.GetComponentInChildren<Animator> ();
				if (SceneManager.GetActiveScene ().name != "intro") {
					textUI = AnimationUI.GetComponentInChildren<Text> ();
					textUI.text = infoText;
				}
				talk = true;
				animator.SetBool ("talk", talk);
				isReading = true;
				source = MainCamera.AddComponent<AudioSource> ();
				source.volume = 0.3f;
				source.pitch = 1.08f;

			}
		}

	}

	public void enterScene()
	{
			MainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
			Circuit = GameObject.FindGameObjectWithTag ("Circuit");
			audioScript = Circuit.GetComponent<Audio> ();
			if (animate) {
				AnimationUI = Instantiate<GameObject> (AnimationUIPreFab);
				animator = AnimationUI.GetComponentInChildren<Animator> ();
				if (SceneManager.GetActiveScene ().name != "intro") {
					textUI = AnimationUI.GetComponentInChildren<Text> ();
					textUI.text = infoText;
				}
				talk = true;
				animator.SetBool ("talk", talk);
				isReading = true;
				source = MainCamera.AddComponent<AudioSource> ();
				source.volume = 0.3f;
				source.pitch = 1.08f;

			}

		

	}
		
	void Update()
	{
		// Any key ends the talk for good. audioScript is set only once Start (on intro and Level
		// Zero) or enterScene has run, which a Jump restart on a later level skips.
		if (Input.anyKey) {
			isReading = false;
			talk = false;
			if (audioScript) {
				audioScript.stopMusicBefore = false;
			}
			Destroy (AnimationUI);
                       
		}

		// isPlaying is set when the coroutine starts and cleared at its end, so Update runs only
		// one PlayAnimation at a time.
		if (!isPlaying) {
			if (talk && isReading) {
				int sec = Random.Range (15, 30);
				StartCoroutine (PlayAnimation(sec));
			}

		}


	}


	public IEnumerator PlayAnimation(int sec){

		yield return isPlaying = true;

		//character sounds
		int n = Random.Range (1, TalkSound.Length);
		// The upper bound is excluded and slot 0 is never picked; the played clip is swapped into
		// slot 0, so the same sound is not picked twice in a row. At least two clips are needed.
		source.clip = TalkSound[n];
		source.PlayOneShot (source.clip);
		TalkSound [n] = TalkSound [0];
		TalkSound [0] = source.clip;

		// stop the talk animation
		talk = false;
		animator.SetBool ("talk", talk);

		// wait sec seconds
		yield return new WaitForSeconds (sec);

		//resume the talk animation, unless a key has ended the talk and destroyed its UI
		if (isReading) {
			talk = true;
			animator.SetBool ("talk", talk);
		}



		yield return isPlaying = false;

	}


}
