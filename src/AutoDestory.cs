/*
 * Hides this particle effect's object when its particles finish: every delaytime seconds it checks
 * whether the system is still alive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class AutoDestory : MonoBehaviour {
	public float delaytime = 0.5f;


	void OnEnable () {
		StartCoroutine ("CheckIfAlive");
	}

	IEnumerator CheckIfAlive () {
		while (true) {
			yield return new WaitForSeconds (delaytime);
			// IsAlive(true) also counts child particle systems, so the object is hidden only when
			// all of them have finished.
			if (!GetComponent<ParticleSystem> ().IsAlive (true)) {
				gameObject.SetActive (false);
			}
		}
	}
}
