/*
 * Shows either the device camera feed on this object's material or the backCanvas as the fight
 * background, and lets the player toggle between them.
 */
using UnityEngine;
using UnityEngine.UI;
public class CameraAR : MonoBehaviour {
	WebCamTexture back;
	public Canvas backCanvas;
	public Text ChangeArBtnText;
	bool arback;
	void Start () {
		back = new WebCamTexture ();
		if (WebCamTexture.devices.Length>0) {
			// A saved "AR" value above zero starts with the camera on; otherwise, or with no
			// camera, arback is preset so that the toggle switches to the canvas.
			if (PlayerPrefs.GetInt ("AR", 0) > 0) {
				ChangeBackground ();
			} else {
				arback = true;
				ChangeBackground ();
			}
		} else {
			arback = true;
			ChangeBackground ();
		}

	}
	/// <summary>
	/// arback is true while the camera feed is playing; each call switches to the other state.
	/// </summary>
	public void ChangeBackground () {
		if (arback) {
			backCanvas.enabled = true;

			back.Stop ();
			arback = false;
		} else {
			backCanvas.enabled = false;

			GetComponent<Renderer>().material.mainTexture = back;
			back.Play ();
			arback = true;
		}
	}
	public void OffAR() {
		back.Stop ();
	}
}
