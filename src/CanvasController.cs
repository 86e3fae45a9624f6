/*
 * Drives the fight screen UI: it fills the boss health bar, shows the win layer after a win or
 * loss, and ends the fight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class CanvasController : MonoBehaviour {
	public Image enemyhpbar;
	public Button continuebtn;
	public Text loseText;
	public CameraAR arcamera;
	public GameObject winLayer,fightLayer;
	public CameraAR cameraar;
	Animator anim;
	void Start () {
		anim = GetComponent<Animator> ();
	}
	public void UpdateEnemyHP(float currhp,float maxhp){
		// Example: 60 of 120 HP leaves the bar half filled.
		enemyhpbar.fillAmount = currhp / maxhp;
	}
	public void OnAr() {
		arcamera.ChangeBackground ();
	}
	/// <summary>
	/// A loss uses the same "Win" animation and layer as a win, with only the text changed.
	/// </summary>
	public void OnLose () {
		loseText.text = "You LOSE!";
		anim.SetTrigger ("Win");
		fightLayer.SetActive (false);
		winLayer.SetActive (true);
		StartCoroutine (continuedelay ());
	}
	public void OnWin() {
		anim.SetTrigger ("Win");
		fightLayer.SetActive (false);
		winLayer.SetActive (true);
		StartCoroutine (continuedelay ());
	}
	public void OnEndFight() {
		cameraar.OffAR ();
		// Random.Range(0,2) returns 0 or 1, so an ad is shown on about half of fight endings, and
		// only if one is ready.
		if (Random.Range(0,2)>0 && Advertisement.IsReady ())
			Advertisement.Show ();
		SceneManager.LoadScene ("Main");
	}
	IEnumerator continuedelay () {
		yield return new WaitForSeconds (2f);
		// The continue button becomes usable two seconds after the result is shown.
		continuebtn.enabled = true;
	}
}
