/*
 * Runs the main menu: it sets up ads and stored settings, then each frame handles the Escape exit
 * prompt and mouse-up clicks found by raycasting from the main camera. Tags route to the sound and
 * music toggles, quitting, store pages, or a Play sequence that fills a loading image before
 * loading level selection.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {
    public GameObject PlayButton;

    public GameObject SoundOnButton;
    public GameObject SoundOffButton;

    public GameObject MusicOnButton;
    public GameObject MusicOffButton;

    /// <summary>
    /// Local mirrors of the stored settings; the toggles flip these and write 1 or 0 back to
    /// PlayerPrefs.
    /// </summary>
    private bool isMusicOn = true;
    private bool isSoundOn = true;

    public GameObject RateButton;

    private bool isHelpOn = false;

    public GameObject ExitBackGround;
    /// <summary>
    /// Set by Play and cleared once the fill completes, so the scene load is started only once.
    /// </summary>
    private bool isplaybuttonpressed = false;
    public GameObject loadingIMg;
    public GameObject imageFill;

    // Use this for initialization
    void Start() {
        Time.timeScale = 1.0f;
        AdmobAddsCalling.InitBannerTopLeft();

        AdsControllerScript.instance.SwitchMainmenuAds();

        // Missing keys get defaults: music 0, sounds 1 and one level unlocked.
        if (!PlayerPrefs.HasKey(Constants.GAME_MUSIC)) {
            PlayerPrefs.SetInt(Constants.GAME_MUSIC, 0);
        }
        if (!PlayerPrefs.HasKey(Constants.GAME_SOUNDS)) {
            PlayerPrefs.SetInt(Constants.GAME_SOUNDS, 1);
        }
        if (!PlayerPrefs.HasKey(Constants.PLAYER_PREF_LEVELS_UNLOCKED)) {
            PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, 1);
        }


        // Whatever was stored, music and sounds are then saved as 1 and both flags set true, so
        // the menu always opens with music playing on the attached AudioSource.
        PlayerPrefs.SetInt(Constants.GAME_MUSIC, 1);
        PlayerPrefs.SetInt(Constants.GAME_SOUNDS, 1);
        isMusicOn = true;
        isSoundOn = true;
        this.audio.Play();
    }

    /// <summary>
    /// Only a stored 1 counts as on; a missing key is written as 1 while its flag keeps its current
    /// value.
    /// </summary>
    void GetGameSettingValues() {
        if (PlayerPrefs.HasKey(Constants.GAME_MUSIC)) {
            if (PlayerPrefs.GetInt(Constants.GAME_MUSIC) == 1) {
                isMusicOn = true;

            }
            else {
                isMusicOn = false;
            }
        }
        else {
            PlayerPrefs.SetInt(Constants.GAME_MUSIC, 1);
        }

        if (PlayerPrefs.HasKey(Constants.GAME_SOUNDS)) {
            if (PlayerPrefs.GetInt(Constants.GAME_SOUNDS) == 1) {
                isSoundOn = true;
            }
            else {
                isSoundOn = false;
            }
        }
        else {
            PlayerPrefs.SetInt(Constants.GAME_SOUNDS, 1);
        }
    }

    // Update is called once per frame
    void Update() {
        // Once Play is pressed, the loading image fills over a second and the scene load starts
        // once when the fill reaches 1.
        if (isplaybuttonpressed) {
            // fillAmount rises by the frame time, so it reaches 1 after about a second, e.g. sixty
            // frames of 0.0167 s.
            imageFill.GetComponent<Image>().fillAmount += Time.deltaTime;
            if (imageFill.GetComponent<Image>().fillAmount >= 1) {
                StartCoroutine(WaitAndStartGame(0));
                isplaybuttonpressed = false;
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            ExitBackGround.SetActive(true);
        }
        if (Input.GetMouseButtonUp(0)) {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit)) {
                Debug.Log("button hit " + hit.collider.tag);

                if (hit.collider.tag == "PlayButton") {
                    loadingIMg.SetActive(true);
                    isplaybuttonpressed = true;

                }
                if (hit.collider.tag == "SoundButton") {
                    Debug.Log("Sound button Click");
                    SetSoundSettings();
                }
                if (hit.collider.tag == "yes") {
                    Application.Quit();
                }
                // This else-if chain only skips the later tags when no was hit; since a collider
                // has one tag, each branch still acts as a separate check.
                if (hit.collider.tag == "no") {
                    ExitBackGround.SetActive(false);
                }
                else if (hit.collider.tag == "MusicButton") {
                    Debug.Log("Music button Click");
                    SetMusicSettings();
                }
                else if (hit.collider.tag == "RateButton") {
                    Debug.Log("Rate button Click");
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sniper");
                }
                else if (hit.collider.tag == "MoreApps") {
                    Debug.Log("MoreApps button Click");
                    Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
                }
            }
        }
    }

    IEnumerator LoadGame() {
        Debug.Log("in load game ");
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevel("SelectLevel");
    }

    /// <summary>
    /// Opens the store page for the package name in Constants and records in PlayerPrefs that the
    /// rate link was used.
    /// </summary>
    void RateApp() {
        Application.OpenURL("market://details?id=" + Constants.GAME_PACKAGE_NAME);
        PlayerPrefs.SetInt(Constants.RATE, 1);
    }

    /// <summary>
    /// Flips the flag, swaps which on/off button object is active and persists 0 or 1; no audio is
    /// stopped here.
    /// </summary>
    void SetSoundSettings() {
        if (isSoundOn) {
            isSoundOn = false;
            SoundOnButton.SetActive(false);
            SoundOffButton.SetActive(true);
            PlayerPrefs.SetInt(Constants.GAME_SOUNDS, 0);
        }
        else {
            isSoundOn = true;
            SoundOnButton.SetActive(true);
            SoundOffButton.SetActive(false);
            PlayerPrefs.SetInt(Constants.GAME_SOUNDS, 1);
        }
    }

    /// <summary>
    /// Like SetSoundSettings, but also stops or restarts the music on this object's AudioSource.
    /// </summary>
    void SetMusicSettings() {
        if (isMusicOn) {
            isMusicOn = false;
            MusicOnButton.SetActive(false);
            MusicOffButton.SetActive(true);
            this.audio.Stop();
            PlayerPrefs.SetInt(Constants.GAME_MUSIC, 0);
        }
        else {
            isMusicOn = true;
            MusicOnButton.SetActive(true);
            MusicOffButton.SetActive(false);
            this.audio.Play();
            PlayerPrefs.SetInt(Constants.GAME_MUSIC, 1);
        }
    }

    /// <summary>
    /// With the zero wait passed from Update, the level selection scene loads as soon as the
    /// coroutine resumes.
    /// </summary>
    IEnumerator WaitAndStartGame(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        Application.LoadLevel("LevelSelectionNew");
        print("WaitAndPrint " + Time.time);
    }
}
