/*
 * Plays UI sounds by swapping the clip on this object's own AudioSource, so a new tap, change or
 * buy sound cuts off the one playing; the finish sound uses its own separate source.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour {

	public AudioClip tapClip;
	public AudioClip changeCarClip;
	public AudioClip buyCarClip;
	public AudioClip finishClip;
	public AudioSource finishSource;
	private AudioSource _source;

	private void Awake () {
		_source = GetComponent<AudioSource> ();
	}

	public void PlayTap () {
		_source.clip = tapClip;
		_source.Play ();
	}

	public void PlayChangeCar () {
		_source.clip = changeCarClip;
		_source.Play ();
	}

	public void PlayBuyCar () {
		_source.clip = buyCarClip;
		_source.Play ();
	}


	public void PlayFinish () {
		finishSource.Play ();
	}

}
