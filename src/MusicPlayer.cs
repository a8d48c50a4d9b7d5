/*
 * Keeps background music going: each frame it checks the attached AudioSource and, once that
 * source has stopped, picks one of three clips at random and plays it.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    public AudioClip track1, track2, track3;
    AudioSource _audioSource ;

    // Use this for initialization
    void Start () {
	    _audioSource = gameObject.GetComponent<AudioSource>();
    }
	
    // Update is called once per frame
    void Update () 
    {
        if (!_audioSource.isPlaying)
        {
            // The integer overload of Random.Range excludes the upper bound, so index is 0, 1 or
            // 2.
            int index = Random.Range(0,3);
            switch (index )
            {
                case 0:
                    _audioSource.clip = track1;
                    break;
                case 1:
                    _audioSource.clip = track2;
                    break;
                case 2:
                    _audioSource.clip = track3;
                    break;

            }
            _audioSource.Play();
        }
	
    }
}
