/*
 * Runs the fifth level from start to win or loss, keeping most of its state in the static
 * Constants fields that other scripts also read. Start resets time and the shared flags. Each
 * frame, Update refreshes the kill text, flashes a blood overlay while the player is below half
 * health, then checks for a win or a loss. Kills arrive through an EventBroadcaster subscription
 * that is held only while the component is enabled. A win first updates the unlocked-level
 * preference, then slides the completion layer in and freezes time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GameControllerLevel5 : MonoBehaviour {


	public float Score;
	public float BestScore;
	public int TargetNoOfLevelEnemies;
	public int NoOfEnemiesDestroyed;


	public GameObject GameOverLayer;
	public GameObject GamePausedLayer;

	/// <summary>
	/// Start builds this timer with a 3 second duration. Update shows a blood flash only on frames
	/// where its Toggle returns true, so the flash does not repeat every frame.
	/// </summary>
	Timer BloodScreenTimer;
	public GameObject onScreenBlood;
	public Camera HudCamera;

	public GameObject Player;


	public GameObject prefab_timer;
	public TextMesh EnemiesKillsText;


	// Use this for initialization
	void Start () {

		// Levelcompletion compares this value with the stored unlocked-level count.
		Constants.LevelCount = 5;
		// Pausing, StopGame and GameOver set timeScale to 0. Because timeScale is static, a frozen
		// value would carry into this scene without this reset.
		Time.timeScale = 1f;

		onScreenBlood.SetActive (false);
		
		BloodScreenTimer = CreateTimer(3f);
		BloodScreenTimer.StartTimer();

		InitializeGameValues ();
	}

	// Update is called once per frame
	void Update () {
		

		EnemiesKillsText.text = NoOfEnemiesDestroyed.ToString () + "/" + TargetNoOfLevelEnemies.ToString ();


		Debug.Log("Player Health" + Constants.PlayerHealth);

		// The health test is strict. With a total of 100, a health of 49 qualifies and 50 does
		// not. TimeForWave must also exceed 0.5, and the flash is skipped while isGameSlow marks
		// the sniper's slow-motion kill shot.
		if(Constants.PlayerHealth < (Constants.playerTotalHealth/2.0f) && Constants.TimeForWave >0.5 && BloodScreenTimer.Toggle())
		{
			if(!Constants.isGameSlow)
			{
				ShowBloodShot();
			}
			Debug.Log("Firing bullet new ");
			
		}

		// IsLevelCompleted is set before the coroutine starts, so later frames fail this test and
		// Levelcompletion runs only once.
		if(Constants.PlayerHealth > 0 && !Constants.IsLevelCompleted && NoOfEnemiesDestroyed >=  TargetNoOfLevelEnemies)
		{
			
				Debug.Log("Inside level completion checker");
				Constants.IsLevelCompleted = true;
				
				StartCoroutine(Levelcompletion());
			
			
			
		}

		//Player is dead
		else if(Constants.PlayerHealth <= 0 && !Constants.isGameOver)
		{
			// The win branch is tested first. The isGameOver guard makes GameOver run only once.
			Constants.isGameOver = true;			
			GameOver();
			
		}

	}
	/// <summary>
	/// Initializes the game values before gameplay starts
	/// </summary>
	public void InitializeGameValues()
	{
		// Health is refilled to its total, so the half-health blood test starts out false.
		Constants.PlayerHealth = Constants.playerTotalHealth;
		Score     = 0;
		Constants.isGameOver     = false;
		Constants.isGamePaused   = false;
		Constants.IsLevelCompleted = false;
		// The kill target is fixed at 25 here; Update completes the level once the kill count
		// reaches it.
		TargetNoOfLevelEnemies =25;
		NoOfEnemiesDestroyed =0;



	}

	/// <summary>
	/// Subscribing on enable and unsubscribing on disable keeps a disabled or destroyed controller
	/// from counting kills through a stale handler.
	/// </summary>
	void OnEnable()
	{
		EventBroadcaster.EnemySoldierDestroyedEventMsg += EnemyDestroyed;
	}
	
	void OnDisable()
	{
		EventBroadcaster.EnemySoldierDestroyedEventMsg -= EnemyDestroyed;
	}

	/// <summary>
	/// Each broadcast adds one, with no cap. Update uses &gt;=, so a count that passes the target
	/// still completes the level.
	/// </summary>
	public void EnemyDestroyed()
	{
		NoOfEnemiesDestroyed ++;

		Debug.Log ("Enemies Destroyed  =" + NoOfEnemiesDestroyed);
		
	}




	/// <summary>
	/// A timeScale of 0 stops Time.deltaTime-driven motion and scaled WaitForSeconds. GameResume
	/// sets the scale back to 1.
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

	/// <summary>
	/// The first tween snaps alpha to 0. The second fades it to 1 after 0.1 s over 0.2 s. The third
	/// fades it back to 0 after a 0.6 s delay.
	/// </summary>
	private void ShowBloodShot()
	{
		onScreenBlood.SetActive (true);
		iTween.FadeTo(onScreenBlood, iTween.Hash("alpha",0,"time",0) );
		iTween.FadeTo(onScreenBlood , iTween.Hash("alpha",1,"oncompletetarget",gameObject,"delay",0.1,"time",0.2) );
		iTween.FadeTo(onScreenBlood , iTween.Hash("alpha",0,"oncompletetarget",gameObject,"delay",0.6));
	}
	
	
	/// <summary>
	/// Spawns a Timer prefab at the origin and sets its duration. The caller starts it.
	/// </summary>
	private Timer CreateTimer(float delay_)
	{
		GameObject go = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
		Timer t = go.GetComponent<Timer>();
		t.SetTimeDuration(delay_);
		return t;
	}




	IEnumerator Levelcompletion()
	{
		// The unlock only advances when this level is the highest one unlocked. For example, a
		// stored 5 becomes 6 after level 5, while replaying level 3 with 6 stored leaves it
		// unchanged.
		if(Constants.LevelCount == (PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED)))
		{
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED , PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED)+1 );
		}
		
		
		// WaitForSeconds uses scaled time, so the wait runs at the timeScale of 1 that Start set.
		yield return new WaitForSeconds(0.1f);
		
		StartNewLevel();
	}
	
	void StartNewLevel()
	{
		StartNewWaveAnimation();
		
	}


	/// <summary>
	/// The layer is looked up by name on each call. After a 1.2 s delay the tween moves it down 6
	/// units, then calls StopGame on this object.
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
	
	/// <summary>
	/// Freezes gameplay once the completion layer is in place. ContinueGamewithNewMission loads
	/// another scene from here.
	/// </summary>
	public void StopGame()
	{
		
		Constants.isGamePaused = true;
		Time.timeScale = 0;
	}


	/// <summary>
	/// Leaves the blood overlay on and shows the game-over layer, with time frozen.
	/// </summary>
	public void GameOver()
	{
		onScreenBlood.SetActive (true);
		Time.timeScale   = 0;
		Constants.isGameOver   = true;

		GameOverLayer.SetActive(true);

	}


}
