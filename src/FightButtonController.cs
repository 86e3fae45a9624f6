/*
 * Moves a tappable fight button down the screen: a tap damages the boss, and a button that falls
 * past the bottom counts as a miss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class FightButtonController : MonoBehaviour {
	Image btnsImg;
	RectTransform trans;
	public float speed;
	public float damage;
	EnemyController enemy;
	FightController fcontroller;
	void Start () {
		btnsImg = GetComponent<Image> ();
		fcontroller = GameObject.FindGameObjectWithTag ("MainCanvas").GetComponent<FightController>();
		enemy = GameObject.FindGameObjectWithTag ("Enemy").GetComponent<EnemyController>();
		// Speed grows with the win count; for example, LevelC 5 gives 2.0, which moves the button
		// 200 units per second.
		speed = 1.5f + PlayerPrefs.GetInt ("LevelC", 0) * 0.1f;
		trans = GetComponent<RectTransform> ();
		StartCoroutine (fall ());
	}

	public void GetDamage () {
		fcontroller.AudioEffect ();
		enemy.OnDMGRecived (damage);
		Destroy (gameObject);
	}
	IEnumerator fall() {
		// The target y of -400 lies below the -350 limit, so the loop always ends once the button
		// passes -350.
		while (trans.anchoredPosition.y>=-350) {
			trans.anchoredPosition = Vector2.MoveTowards (trans.anchoredPosition,new Vector2(trans.anchoredPosition.x,-400),Time.deltaTime*speed*100);
			// Below -121 the button turns white.
			if (trans.anchoredPosition.y < -121)btnsImg.color = Color.white;
			yield return new WaitForFixedUpdate ();
		}
		fcontroller.OnFailButton ();
		Destroy (gameObject);
	}
}
