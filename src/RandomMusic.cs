/*
 * Plays one randomly chosen clip from a list of resource paths when the object starts. Play caches
 * the AudioSource that PlayClip uses, so PlayClip needs Play to have run first.
 */
using UnityEngine;

public class RandomMusic : MonoBehaviour {

    public string[] ClipResources;
 
    private int index;
    private AudioSource audioSource;
	
	public void PlayClip (int _index) {
		index = _index;
	audioSource.clip = (AudioClip) Resources.Load(ClipResources[index]);
		
		audioSource.Play();
	
	}
    private void Start()
    {
        Play();
    }
    public void Play()
    {
        audioSource = transform.GetComponent<AudioSource>();
        if (ClipResources.Length > 0)
        {
            // The integer Random.Range excludes its maximum, so the index runs from 0 to Length -
            // 1.
            PlayClip(Random.Range(0, ClipResources.Length));
        }
    }
}
