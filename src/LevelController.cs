/*
 * Marks a map stop as locked, open or passed by comparing its OrderId with the saved progress, and
 * puts a boss on it. The boss is kept per levelId within a biome and rolled again when a new biome
 * starts.
 */
using UnityEngine;
public class LevelController : MonoBehaviour {
	public bool canGo;
	public int OrderId;
	public int levelId;
	public int bossId;
	public Transform BossSpawn;
	public Transform respawn;
	Renderer rend;
	BossDatabase database;
	bool destroy;

	void Awake () {
		rend = GetComponentInChildren<Renderer> ();
		database = GameObject.FindGameObjectWithTag ("BossDatabase").GetComponent<BossDatabase>();
	}
	/// <summary>
	/// Example with progress 2: a stop with OrderId 3 turns red and locked, OrderId 2 turns white
	/// and open, and OrderId 1 is destroyed.
	/// </summary>
	public void UpdateLevelState (int thisorder,GameController controller ) {
		if (OrderId > thisorder) {
			rend.material.color = Color.red;
			canGo = false;
		} else if (OrderId == thisorder) {
			rend.material.color = Color.white;
			canGo = true;
		} else if (OrderId < thisorder) {
			Destroy (gameObject);
			destroy = true;
		}
		// Destroy takes effect only at the end of the frame, so the flag keeps a passed stop out
		// of the levels list.
		if (!destroy) {
			controller.levels.Add (this);
			Spawner ();
		}
	}
	void Spawner () {
		// Inside the same biome the boss saved under "bossId_"+levelId is shown again; otherwise a
		// random boss is picked and saved.
		if (PlayerPrefs.GetInt ("NL", 0) > 0) {
			Instantiate (database.bosses [PlayerPrefs.GetInt ("bossId_" + levelId)], BossSpawn.position, BossSpawn.rotation);
			bossId = PlayerPrefs.GetInt ("bossId_" + levelId);
		}
		else {
			bossId = Random.Range (0, database.bosses.Length);
			Instantiate (database.bosses [bossId], BossSpawn.position, BossSpawn.rotation);
			PlayerPrefs.SetInt ("bossId_" + levelId, bossId);
		}


	}
}
