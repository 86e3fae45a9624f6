/*
 * Builds the map scene: it picks and instantiates a biome, unlocks or removes stops based on saved
 * "Order", handles taps that send the player to an open stop, and loads scenes after a fade. "FL"
 * marks that the game has been launched before, and "NL" marks that the current biome is still in
 * use. LoadNextBiome clears both "Order" and "NL", so the next Awake picks a new biome and rolls
 * new bosses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameController : MonoBehaviour {
	public PlayerController player;
	public Animator canvasAnim;
	public int orderlevel;
	public GameObject[] bioms;
	public bool menumod,test;
	public List<LevelController> levels = new List<LevelController>();
	Transform sunset;
	int currbossid;

    void Awake()
    {
        if (PlayerPrefs.GetInt("FL", 0) > 0)
        {
			if (PlayerPrefs.GetInt ("NL", 0) > 0) {
				Instantiate (bioms [PlayerPrefs.GetInt ("Biome")]);
			} else {
				int biome;
				// Example with 4 biomes: if the last biome was index 3, the next is 0; otherwise a
				// random index from 1 to 3 is chosen, since the upper bound is exclusive.
				if (PlayerPrefs.GetInt ("Biome") == bioms.Length - 1) {
					biome = 0;
				} else {
					biome = Random.Range (1, bioms.Length);
				}
				Instantiate (bioms [biome]);
				PlayerPrefs.SetInt ("Biome", biome);
			}
        }
        else { Instantiate(bioms[0]);
            PlayerPrefs.SetInt("Biome", 0);
            PlayerPrefs.SetInt("FL", 1);
        }
		orderlevel = PlayerPrefs.GetInt ("Order",0);
		foreach (var item in GameObject.FindGameObjectsWithTag ("Level")) {
			item.GetComponent<LevelController> ().UpdateLevelState (orderlevel, this);
		}
		// This is set after the stops are updated, so that LevelController.Spawner still sees the
		// old "NL" value.
		PlayerPrefs.SetInt ("NL",1);
    }
	void Start () {
		sunset = GameObject.FindGameObjectWithTag ("Sunset").GetComponent<Transform>();
		if (test) {
			PlayerPrefs.DeleteAll ();
		}
		// levels stays empty when every stop was destroyed as already passed, so the player heads
		// to the sunset and the next biome loads.
		if (levels.Count == 0) {
			player.GetSunset (sunset.position);
			LoadNextBiome ();
		}
	}

	void Update () {
		
		if (!menumod) {
			if (Input.GetMouseButtonUp (0)) {
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit)) {
					// A stop can be chosen only if it is open and the player has power; its
					// collider is then disabled so it cannot be chosen twice.
					if (hit.collider.CompareTag ("Level") && hit.collider.GetComponent<LevelController>().canGo == true && player.power>0) {
						player.GetTarget (hit.transform.position);
						currbossid = hit.collider.GetComponent<LevelController> ().bossId;
						print (currbossid);
						hit.collider.enabled = false;
					}
				}
			}
		}
	}

	public void LoadNextBiome() {
		PlayerPrefs.SetInt ("Order", 0);
		PlayerPrefs.SetInt ("NL",0);
		canvasAnim.SetTrigger ("Load");
		StartCoroutine (Loader ("Main"));
	}

	public void LoadFight() {
		// Saves the chosen boss index, which FightController reads when the fight scene starts.
		PlayerPrefs.SetInt ("CurrBoss",currbossid);
		canvasAnim.SetTrigger ("Load");
		StartCoroutine (Loader ("FightScene"));
	}
	IEnumerator Loader(string scene) {
		// The delay lets the "Load" canvas animation play before the scene changes.
		yield return new WaitForSeconds (0.9f);
		SceneManager.LoadScene (scene);
	}
}
