/*
 * Runs any of ten sniper levels from one scene, chosen by Constants.levelid. Start shows a banner,
 * resets the shared flags, and then Intialize sets that level's kill target, time limit and active
 * objects. InitializeGameValues then moves the player to the matching spawn point. Each frame,
 * Update counts the time limit down, flashes blood at low health, and decides between a win
 * (enough kills with time left) and a loss (no health, time gone, or EndPointCheck set by
 * GunFireScriptSniper). Kill counts and targets live in Constants rather than in this component,
 * and the text shows them from there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GameControllerlevel1 : MonoBehaviour {

	public float Score;
	public float BestScore;


	public GameObject GameOverLayer;
	public GameObject GamePausedLayer;
	public GameObject LevelCompleteLayer;
	Timer BloodScreenTimer;
	public GameObject onScreenBlood;

	public Camera HudCamera;
	
	public GameObject Player;
	public GameObject prefab_timer;
	public TextMesh EnemiesKillsText;
	/// <summary>
	/// Intialize indexes this array as levelid minus 1, up to index 9 for level 10. Only the levels
	/// whose case uses an entry activate one.
	/// </summary>
	public GameObject[] Levels;
	/// <summary>
	/// Activated only by the level 8 case.
	/// </summary>
	public GameObject EnemyLevel8;
	
	public Camera PlayerCamera;
    public ZoomButtonScript ZooButton;
	public GameObject HealthBar;
	
	// Use this for initialization
	void Start () {

		AdmobAddsCalling.InitBannerTopLeft();


		Constants.LevelCount = 1;
        Constants.isinAnim = true;

		// The health bar starts hidden, and several level cases hide it again.
		HealthBar.SetActive(false);
		Time.timeScale = 1f;
		
		onScreenBlood.SetActive (false);
		
		BloodScreenTimer = CreateTimer(3f);
		BloodScreenTimer.StartTimer();
		
		Constants.isGameOver = false;
		// Constants fields are static and outlive scene loads. A true EndPointCheck left by an
		// earlier level would trigger the loss branch on the first frame.
		Constants.EndPointCheck = false;
		// Both calls read levelid. Intialize sets the targets and timer before
		// InitializeGameValues places the player.
		Intialize ();
		InitializeGameValues ();
	}
	
	// Update is called once per frame
	void Update () {

		Debug.Log("Player Total Health" + Constants.playerTotalHealth);
		Debug.Log("PLayer Health" + Constants.PlayerHealth);


		EnemiesKillsText.text = Constants.NoOfEnemiesDestroyed.ToString () + "/" + Constants.TargetNoOfLevelEnemies.ToString ();

		// The time limit runs down while the level is played.
		if(!Constants.IsLevelCompleted)
			Constants.targetTime -= Time.deltaTime;
		
		
		// Time drains only until completion, so a finished level's positive timer can never cause
		// a time-out loss afterwards.
		if(Constants.PlayerHealth < (Constants.playerTotalHealth/2.0f) && Constants.TimeForWave >0.5 && BloodScreenTimer.Toggle())
		{

			if(!Constants.isGameSlow)
			{
				ShowBloodShot();
			}
			Debug.Log("Firing bullet new ");
			

		}
		
		// Level 2, for example, needs 4 kills while its 60 s timer is still above zero.
		if(Constants.PlayerHealth > 0 && !Constants.IsLevelCompleted && Constants.NoOfEnemiesDestroyed >=  Constants.TargetNoOfLevelEnemies && Constants.targetTime>0)
		{
			Debug.Log("Inside level completion checker");
			Constants.IsLevelCompleted = true;
            // The play buttons are reached through the gun component, and this hides the HUD. A
            // field of view of 60 and the gun renderer undo the zoom before the completion layer
            // appears.
            GameObject.Find("SniperGun").GetComponent<GunFireScriptSniper>().playButtons.SetActive(false);
			HealthBar.SetActive(false);
            PlayerCamera.fieldOfView = 60;
            ZooButton.setGunRendererOn();
				StartCoroutine(Levelcompletion());
			
		}
		
		//Player is dead
		else if(Constants.PlayerHealth <= 0 || Constants.targetTime < 0 || Constants.EndPointCheck)
		{
			// Guard so GameOver and the hiding run once. PlayButtons is reached through the gun,
			// because Find returns null while the gun keeps it hidden after a shot.
			if(!Constants.isGameOver)
			{
				// Any one of three conditions ends the game: no health, a timer below zero, or
				// EndPointCheck.
				Constants.isGameOver = true;
				GameObject.Find("SniperGun").GetComponent<GunFireScriptSniper>().playButtons.SetActive(false);
				HealthBar.SetActive(false);
				GameOver();
			}
		}
		
	}


	public void Intialize()
	{
		// Each case sets the kill target, resets the kill count and sets the time limit. A levelid
		// outside 1 to 10 matches no case, so those Constants keep whatever values they already
		// had.
		switch(Constants.levelid)
		{
		case 1:
            Constants.TargetNoOfLevelEnemies = 2;
            Constants.NoOfEnemiesDestroyed = 0;
            Constants.targetTime = 90f;
			Levels[0].SetActive(true);
			break;
		case 2:
            Constants.TargetNoOfLevelEnemies = 4;
            Constants.NoOfEnemiesDestroyed = 0;
            Constants.targetTime = 60f;
			HealthBar.SetActive(false);
			Levels[1].SetActive(true);
			break;
		case 3:
            Constants.TargetNoOfLevelEnemies = 1;
            Constants.NoOfEnemiesDestroyed = 0;
            Constants.targetTime = 33f;
            HealthBar.SetActive(false);
			break;
		case 4:
            Constants.TargetNoOfLevelEnemies = 1;
            Constants.NoOfEnemiesDestroyed = 0;
            Constants.targetTime = 70f;
            // GameObject.Find returns only active objects, so each car named here must be active
            // in the scene when its case runs.
            GameObject.Find("Car3Level9").SetActive(false);
            HealthBar.SetActive(false);
			break;
		case 5:
            Constants.TargetNoOfLevelEnemies = 1;
            Constants.NoOfEnemiesDestroyed = 0;
            Constants.targetTime = 70f;
            // isLevel5 switches GunFireScriptSniper's Fire to setting level5Check and makes its
            // head shots clear level5hitCheck.
            Constants.isLevel5 = true;
            Levels[4].SetActive(true);
            GameObject.Find("Car5Level4").SetActive(false);
			break;
		case 6:
            Constants.TargetNoOfLevelEnemies = 1;
            Constants.NoOfEnemiesDestroyed = 0;
            // This level allows only 15 s. isLevel6 makes GunFireScriptSniper treat any shot that
            // is not an enemy head shot as the trigger for the civilian's death.
            Constants.targetTime = 15f;
            GameObject.Find("Car5Level4").SetActive(false);
            GameObject.Find("Car3Level9").SetActive(false);
			Constants.isLevel6 = true;
            Levels[5].SetActive(true);
			break;
		case 7:
            Constants.TargetNoOfLevelEnemies = 7;
            Constants.NoOfEnemiesDestroyed = 0;
            Constants.targetTime = 60f;
            Levels[6].SetActive(true);
			break;
		case 8:
            Constants.TargetNoOfLevelEnemies = 1;
            Constants.NoOfEnemiesDestroyed = 0;
            HealthBar.SetActive(false);
			EnemyLevel8.SetActive(true);
            // SuicideCheck makes the gun stop the target's hoMove path, where other levels stop
            // its iTween.
            Constants.SuicideCheck = true;
            Constants.targetTime = 42f;

			break;
		case 9:
            Constants.TargetNoOfLevelEnemies = 4;
            Constants.NoOfEnemiesDestroyed = 0;
            Constants.targetTime = 45f;
            GameObject.Find("Car5Level4").SetActive(false);
			Constants.SuicideCheck = true;
			break;
		case 10:
            Constants.TargetNoOfLevelEnemies = 4;
            Constants.NoOfEnemiesDestroyed = 0;
            Constants.targetTime = 50f;
			Levels[9].SetActive(true);

			break;
		}
	}
	/// <summary>
	/// Initializes the game values before gameplay starts
	/// </summary>
	public void InitializeGameValues()
	{

		// Spawn points are children of PlayerPositions in level order, so level 1 uses child 0.
		// The parent needs at least levelid children.
		Player.transform.position = GameObject.Find("PlayerPositions").transform.GetChild (Constants.levelid-1).transform.position;
		Player.transform.rotation = GameObject.Find("PlayerPositions").transform.GetChild (Constants.levelid-1).transform.rotation;

		// Health is refilled before Update's first half-health and death tests.
		Constants.PlayerHealth = Constants.playerTotalHealth;

		Score     = 0;
		Constants.isGameOver     = false;
		Constants.isGamePaused   = false;
		Constants.IsLevelCompleted = false;
	}

	void OnEnable()
	{
		// Paired with the removal in OnDisable so the handler is not left registered after this
		// component goes away.
		EventBroadcaster.EnemySoldierDestroyedEventMsg += EnemyDestroyed;
	}
	
	void OnDisable()
	{
		EventBroadcaster.EnemySoldierDestroyedEventMsg -= EnemyDestroyed;
	}

	public void EnemyDestroyed()
	{


		
		
	}




	/// <summary>
	/// A timeScale of 0 also freezes the targetTime countdown, because that countdown uses
	/// Time.deltaTime.
	/// </summary>
	public void GamePaused()
	{
		Constants.isGamePaused = true;
		GamePausedLayer.SetActive(true);

		Time.timeScale = 0;
	}

	public void GameResume()
	{
		Debug.Log("Yahan Aya ha ");

		Constants.isGamePaused = false;
		GamePausedLayer.SetActive(false);
		Time.timeScale = 1;
	}

	public void GameReload()
	{
		Constants.isGameOver = false;
		Application.LoadLevel("Level1");
	}

	public void GoToMainMenu()
	{
		Constants.isGameOver = false;
		Application.LoadLevel("MainMenuScene");
	}

	private void ShowBloodShot()
	{
		onScreenBlood.SetActive (true);
		iTween.FadeTo(onScreenBlood, iTween.Hash("alpha",0,"time",0) );
		iTween.FadeTo(onScreenBlood , iTween.Hash("alpha",1,"oncompletetarget",gameObject,"delay",0.1,"time",0.2) );
		iTween.FadeTo(onScreenBlood , iTween.Hash("alpha",0,"oncompletetarget",gameObject,"delay",0.6));
	}
	
	
	private Timer CreateTimer(float delay_)
	{
		GameObject go = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
		Timer t = go.GetComponent<Timer>();
		t.SetTimeDuration(delay_);
		return t;
	}



	/// <summary>
	/// Unlocks the next level only when this levelid equals the stored count. For example, stored 4
	/// and levelid 4 gives 5.
	/// </summary>
	IEnumerator Levelcompletion()
	{
		//Save Prefs
		//To Unlock Next Level.
		if(Constants.levelid== (PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED)))
		{
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED , PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED)+1 );
		}
		
		
		// The 0.1 s wait is scaled time, which runs because completion leaves timeScale unchanged.
		yield return new WaitForSeconds(0.1f);
		
		// This coroutine shows the completion layer directly instead of calling StartNewLevel.
		LevelCompleteLayer.SetActive(true);
	}
	
	void StartNewLevel()
	{
		StartNewWaveAnimation();
		
	}
	
	
	/// <summary>
	/// Moves the layer down 6 units after a 1.2 s delay, then calls StopGame on this object to
	/// freeze play.
	/// </summary>
	public void StartNewWaveAnimation()
	{
		iTween.MoveBy(GameObject.Find("LevelCompleteLayer"), iTween.Hash
		              ("y", -6f,
		 "easeType", "easeInOutExpo",
		 "loopType", "none",
		 "delay", 1.2f,
		 "oncomplete", "StopGame",
		 "oncompletetarget",gameObject));
		
	}
	
	public void ContinueGamewithNewMission()
	{
		Application.LoadLevel("SelectLevel");
		
		
		
	}
	
	public void StopGame()
	{
		
		Constants.isGamePaused = true;
		Time.timeScale = 0;
	}
	
	
	/// <summary>
	/// Leaves the blood overlay on, freezes time and shows the game-over layer. Update has already
	/// hidden the HUD.
	/// </summary>
	public void GameOver()
	{
		onScreenBlood.SetActive (true);
		Time.timeScale   = 0;
		Constants.isGameOver   = true;
		
		GameOverLayer.SetActive(true);
		
	}
	
	
}
