using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Audio : MonoBehaviour
{
    [SerializeField]
    private AudioClip[] Music;
    public float volume = 0.3f;
    private AudioSource source;
    private GameObject MainCamera;
    private bool isPlaying = false;
    public bool stopMusicBefore;
    private string sceneName;

    void Start()
    {
        MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        source = MainCamera.AddComponent<AudioSource>();
        source.volume = volume;
    }

    /// <summary>
    /// Starts one clip at a time. isPlaying is cleared only after the clip's length has passed.
    /// </summary>
    void Update()
    {
        if (!isPlaying && !stopMusicBefore)
        {
            StartCoroutine(PlayMusic());
            isPlaying = true;
        }
    }


    IEnumerator PlayMusic()
    {
        // Music must hold at least one clip. With an empty array the index is 0 and Music[0]
        // throws.
        int i = Random.Range(Music.Length > 1 ? 1 : 0, Music.Length);
        source.clip = Music[i];
        source.PlayOneShot(source.clip);
        // The picked clip is swapped into slot 0, which the next pick skips when there are two or
        // more, so the same clip never plays twice in a row.
        Music[i] = Music[0];
        Music[0] = source.clip;
        yield return new WaitForSeconds(source.clip.length);
        yield return null;
        isPlaying = false;
    }
}
