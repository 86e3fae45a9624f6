/*
 * Runs the menu screen. It shows and hides the settings layer while setting menu mode on the game
 * controller, toggles a stored AR flag, saves volume to every listed audio source, and refills the
 * player's power. Power is kept in PlayerPrefs under "Power" (default 5). After each change,
 * whether from a finished rewarded ad or the timer in Update, it is copied to the on-screen text
 * and the player controller.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class MenuController : MonoBehaviour {

    public GameController gcontroller;
    public PlayerController pcontroller;

    public GameObject settingsbtn;
    public GameObject settingslayer;
    public Image arbtntext;
    public Sprite offArImage, onArImage;
    public Text powerText;

    public Slider volumeSlider;
    public AudioSource[] audioSrs;

    AudioSource source;
    bool openstng;

    bool dropTimer;

	// Use this for initialization
	void Start () {
        // Saved values are read here so the slider, power text and AR sprite show the last state;
        // a missing volume defaults to full (1).
        volumeSlider.value = PlayerPrefs.GetFloat("Volume", 1);
        powerText.text = PlayerPrefs.GetInt("Power", 5).ToString();
        source = GetComponent<AudioSource>();
        if (PlayerPrefs.GetInt("AR", 0) > 0)
        {
            arbtntext.sprite = offArImage;
        }
        else
        {
            arbtntext.sprite = onArImage;
        }
    }

    public void OpenSettings()
    {
        source.Play();
        settingsbtn.SetActive(false);
        settingslayer.SetActive(true);
        openstng = true;
        gcontroller.menumod = true;
    }
    public void CloseSettings()
    {
        source.Play();
        settingsbtn.SetActive(true);
        settingslayer.SetActive(false);
        gcontroller.menumod = false;
        openstng = false;
    }

    public void OnChangeAR()
    {
        source.Play();
        if (PlayerPrefs.GetInt("AR", 0) > 0)
        {
            PlayerPrefs.SetInt("AR", 0);
            arbtntext.sprite = onArImage;
        }
        else
        {
            PlayerPrefs.SetInt("AR", 1);
            arbtntext.sprite = offArImage;
        }
    }

    /// <summary>
    /// Ads are offered only while power is below five; if the video is not ready, nothing is shown.
    /// </summary>
    public void Reward()
    {
        
        if (pcontroller.power < 5)
        {
            source.Play();
            if (Advertisement.IsReady("rewardedVideo"))
            {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
            }
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // Only a finished ad gives one power; the stored value is written first and then
                // read back into the text and the player.
                PlayerPrefs.SetInt("Power", PlayerPrefs.GetInt("Power", 5) + 1);
                powerText.text = PlayerPrefs.GetInt("Power", 5).ToString();
                pcontroller.power = PlayerPrefs.GetInt("Power", 5);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    /// <summary>
    /// Adds one power every 120 s of real time while power is below five. Hits alternate between
    /// whole seconds 120, 360, ... and 240, 480, ...; the flag flips on each hit so the many frames
    /// within that second add only once. Example: at 120.4 s the value is 120, power goes from 3 to
    /// 4 and the flag is set, so later frames fail the == 0 test.
    /// </summary>
    void Update()
    {
        if(pcontroller.power<5)
        {
            if (!dropTimer)
            {
                if ((int)Time.realtimeSinceStartup % 240 == 120)
                {
                    print("++");
                    dropTimer = true;
                    PlayerPrefs.SetInt("Power", PlayerPrefs.GetInt("Power", 5) + 1);
                    powerText.text = PlayerPrefs.GetInt("Power", 5).ToString();
                    pcontroller.power = PlayerPrefs.GetInt("Power", 5);
                }
            }
            else
            {
                if ((int)Time.realtimeSinceStartup % 240 == 0)
                {
                    print("Corvin");
                    dropTimer = false;
                    PlayerPrefs.SetInt("Power", PlayerPrefs.GetInt("Power", 5) + 1);
                    powerText.text = PlayerPrefs.GetInt("Power", 5).ToString();
                    pcontroller.power = PlayerPrefs.GetInt("Power", 5);
                }
            }
        }
    }

    /// <summary>
    /// Applies the slider value to all sources and saves it so Start restores it.
    /// </summary>
    public void UpdateAudioSettings()
    {
        for (int i=0;i<audioSrs.Length; i++)
        {
            audioSrs[i].volume = volumeSlider.value;
        }
        PlayerPrefs.SetFloat("Volume", volumeSlider.value);
    }

}
