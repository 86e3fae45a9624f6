/*
 * Holds the boss prefabs; other scripts choose a boss by its index here.
 */
using UnityEngine;

public class BossDatabase : MonoBehaviour {
	public GameObject[] bosses;
	// Use this for initialization
	void Start () {
		
	}
}
