/*
 * Moves the player on the map and keeps its position across scene loads through PlayerPrefs. Awake
 * picks a start position from saved coordinates. GetTarget and GetSunset walk the player to a
 * point with the GoLevel coroutine. Reaching a target that is not the sunset saves the spot under
 * the WPos keys and asks the game controller to load a fight.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;



public class PlayerController : MonoBehaviour {

    public GameController gcontroller;
    public int levelComplite;
    public int power;

    bool canFight;
    bool sunset;

    Animator anim;

    // Use this for initialization
    void Awake () {

        anim = GetComponent<Animator>();
        levelComplite = PlayerPrefs.GetInt("LevelC", 0);
        // With NL set, a saved position is restored. After a boss kill (KillBoss above zero), the
        // spot saved before the fight is used, copied to the PosX keys, and the flag is cleared;
        // otherwise the PosX keys are used. Missing keys fall back to the current position.
        // Without NL, the current position is saved.
        if (PlayerPrefs.GetInt("NL", 0) > 0)
        {
            if (PlayerPrefs.GetInt("KillBoss", 0) > 0)
            {
                transform.position = new Vector3(PlayerPrefs.GetFloat("WPosX", transform.position.x),
                PlayerPrefs.GetFloat("WPosY", transform.position.y), PlayerPrefs.GetFloat("WPosZ", transform.position.z));
                PlayerPrefs.SetFloat("PosX", transform.position.x);
                PlayerPrefs.SetFloat("PosY", transform.position.y);
                PlayerPrefs.SetFloat("PosZ", transform.position.z);
                PlayerPrefs.SetInt("KillBoss", 0);
            }
            else
            {
                transform.position = new Vector3(PlayerPrefs.GetFloat("PosX", transform.position.x),
                PlayerPrefs.GetFloat("PosY", transform.position.y), PlayerPrefs.GetFloat("PosZ", transform.position.z));
                PlayerPrefs.SetFloat("PosX", transform.position.x);
                PlayerPrefs.SetFloat("PosY", transform.position.y);
                PlayerPrefs.SetFloat("PosZ", transform.position.z);
            }
        }
        else
        {
            PlayerPrefs.SetFloat("PosX", transform.position.x);
            PlayerPrefs.SetFloat("PosY", transform.position.y);
            PlayerPrefs.SetFloat("PosZ", transform.position.z);
        }
       
    }

    public void Start()
    {
        power = PlayerPrefs.GetInt("Power", 5);
    }

    public void GetSunset(Vector3 ss)
    {
        sunset = true;
        StartCoroutine(GoLevel(ss));
        anim.SetBool("Walk", true);
    }

    public void GetTarget(Vector3 trgt)
    {
        
        StartCoroutine(GoLevel(trgt));
        anim.SetBool("Walk", true);

    }

    /// <summary>
    /// Each frame steps toward the target on the horizontal plane at 1.2 units per second, keeping
    /// the player's own height, and turns smoothly to face it; the loop ends within 0.1 units.
    /// </summary>
    IEnumerator GoLevel(Vector3 target)
    {
        while (Vector3.Distance(transform.position, target) > 0.1f)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(target.x, transform.position.y, target.z),
                Time.deltaTime * 1.2f);
            Quaternion rotation = Quaternion.LookRotation(new Vector3(target.x, transform.position.y, target.z)-transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 10f);
            yield return new WaitForEndOfFrame();
        }

        if (!sunset)
        {
            PlayerPrefs.SetFloat("WPosX", transform.position.x);
            PlayerPrefs.SetFloat("WPosY", transform.position.y);
            PlayerPrefs.SetFloat("WPosZ", transform.position.z);
            gcontroller.LoadFight();
        }
            
        GetComponent<AudioSource>().Play();
        anim.SetBool("Walk", false);
    }
}
