/*
 * Tracks a boss's health during a fight and, when it reaches zero, saves the win to PlayerPrefs
 * and reports it to the main canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyController : MonoBehaviour {
	public float MaxHP,CurrHP;
	Animator anim;
	CanvasController _canvas;

	void Start() {
		_canvas = GameObject.FindGameObjectWithTag ("MainCanvas").GetComponent<CanvasController>();
		anim = GetComponent<Animator> ();
	}
	public void InitializeBoss(float hp) {
		MaxHP = hp;
		CurrHP = MaxHP;
	}
	public void OnDMGRecived(float dmg) {
		CurrHP -= dmg;
		_canvas.UpdateEnemyHP (CurrHP, MaxHP);
		anim.SetTrigger ("Hit");
		// On a kill, "Order" advances the next stop on the map, and "LevelC" raises the speed,
		// spawn rate and boss HP of later fights.
		if (CurrHP<=0) {
			anim.SetTrigger ("DeathTrigger");
			PlayerPrefs.SetInt ("KillBoss", 1);
			PlayerPrefs.SetInt ("Order",PlayerPrefs.GetInt ("Order") + 1);
			PlayerPrefs.SetInt ("LevelC", PlayerPrefs.GetInt ("LevelC",0) + 1);	
			_canvas.OnWin ();
		}
	}
}
