/*
 * Runs a fight: it spawns the chosen boss with health scaled to progress, spawns falling buttons
 * on random lanes until the boss dies, and counts misses against three lives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class FightController : MonoBehaviour {
	public Transform[] lines;
	public GameObject btnprefab;
	public Transform bossPlace;
	Animator anim;
	BossDatabase database;
	EnemyController enemy;
	CanvasController canvas;
	AudioSource source;
	public AudioClip[] clips;
	public int currhp;
	bool dropTimer;
	void Awake () {
		source = GetComponent<AudioSource> ();
		// Each fight costs one "Power", which starts at 5.
		PlayerPrefs.SetInt ("Power",PlayerPrefs.GetInt("Power",5)-1);
		database = GameObject.FindGameObjectWithTag ("BossDatabase").GetComponent<BossDatabase>();
		canvas = GetComponent<CanvasController>();
		// CurrBoss is saved by the map scene before this scene loads.
		GameObject boss = Instantiate (database.bosses[PlayerPrefs.GetInt("CurrBoss")], bossPlace.position,bossPlace.rotation);
		// Example: LevelC 4 gives a boss with 120 HP.
		float bosshp = 100+PlayerPrefs.GetInt("LevelC",0)*5;
		boss.AddComponent<EnemyController> ().InitializeBoss (bosshp);
	}
	// Use this for initialization
	void Start () {
		currhp = 3;
		anim = GetComponent<Animator> ();
		enemy = GameObject.FindGameObjectWithTag ("Enemy").GetComponent<EnemyController>();
		StartCoroutine (Spawner ());

	}
	/// <summary>
	/// dropTimer switches between two checks, one for whole seconds that leave 120 when divided by 240
	/// and one for multiples of 240, and each match adds one "Power", so one comes every 120 seconds.
	/// </summary>
	void Update () {
		if (!dropTimer) {
			if ((int)Time.realtimeSinceStartup % 240 == 120) {
				print ("++");
				dropTimer = true;
				PlayerPrefs.SetInt ("Power",PlayerPrefs.GetInt("Power",5)+1);
			}
		} else {
			if ((int)Time.realtimeSinceStartup % 240 == 0) {
				print ("Harlow");
				dropTimer = false;
				PlayerPrefs.SetInt ("Power",PlayerPrefs.GetInt("Power",5)+1);
			}
		}
	}
	public void AudioEffect () {
		// Clip 0 or 1 plays on a hit; clip 2 is the miss sound.
		source.PlayOneShot (clips[Random.Range (0, 2)]);
	}

	public void OnFailButton() {
		source.PlayOneShot (clips [2]);
		currhp--;
		anim.SetTrigger ("Blood");
		enemy.GetComponent<Animator> ().SetTrigger ("Attack");
		if (currhp<=0) {
			canvas.OnLose ();
		}
	}
	IEnumerator Spawner () {
		while (enemy.CurrHP > 0) {
			Instantiate (btnprefab, lines [Random.Range (0, lines.Length)], false);
			// The gap between buttons shrinks with wins to 0.3 seconds; for example, LevelC 10 gives 1.2 seconds.
			yield return new WaitForSeconds (Mathf.Max (0.3f, 1.5f - PlayerPrefs.GetInt ("LevelC", 0)*0.03f));
		}
	}
}
