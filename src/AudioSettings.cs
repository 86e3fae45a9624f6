/*
 * Sets this object's AudioSource volume from the saved "Volume" preference, defaulting to 1.
 */
using UnityEngine;

public class AudioSettings : MonoBehaviour {
	AudioSource source;

	void Awake () {
		source = GetComponent<AudioSource> ();
		source.volume = PlayerPrefs.GetFloat ("Volume",1);
	}


}
