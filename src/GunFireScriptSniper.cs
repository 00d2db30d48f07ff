/*
 * Fires the sniper rifle and applies each shot's result to whatever it hits. Fire alerts the
 * level's enemies, stuns the player's look, and plays the shoot animation. Only when
 * SniperFireTimer's Toggle allows does it call FireOneShot, which raycasts from the screen center
 * through PlayerCamera and branches on the hit collider's tag. A head shot on a fighter spawns a
 * bullet that Update steps toward the stored hit point in slow motion. Tower soldiers lose health
 * per shot and, at zero, die with a random kill camera and a timed slow-motion reset. Level flags
 * in Constants change several branches, and setting EndPointCheck here ends the level in the level
 * controller.
 */
using UnityEngine;
using System.Collections;

public class GunFireScriptSniper : MonoBehaviour {
	
	// Variable to control the animations
    public SniperGunAnimations Anim;

    /// <summary>
    /// Shared between FireOneShot, which fills it, and Update, which moves the bullet toward its
    /// point.
    /// </summary>
    private RaycastHit hit;

    /// <summary>
    /// The attribute applies to the nested class below, which lets Anim's clips be assigned in the
    /// inspector.
    /// </summary>
    [System.Serializable]
	/// <summary>
	/// Set up all animations to animation components of weapons. (Do not change)
	/// </summary>
	public class SniperGunAnimations {
        public AnimationClip Bolt;
        public AnimationClip Idle;
        public AnimationClip Shoot;
	}
	//Time in seconds between each fire			
	public float Reload;
	
	//prefabs for the explosions.				
	public GameObject BloodSplatter;
	
	//Timers
	public GameObject prefab_timer;
	/// <summary>
	/// Built in Start with a 1 s duration. Fire shoots only on frames where its Toggle returns
	/// true.
	/// </summary>
	Timer SniperFireTimer;
	public GameObject HolesPrefab;
    public GameObject HolesPrefab1;

    public bool zoomOut;
    public int RandomHeadShotNumber;
	GameObject[] enemiesList;
    GameObject[] enemiesList1;
	public GameObject ZoomView;
	
	public float power = 100.0f;
	private float  Radius = 5.0f;
	/// <summary>
	/// Units per second of scaled time. At the 0.3 slow-motion scale the bullet covers about 12
	/// units per real second.
	/// </summary>
	private float speed = 40.0f;
			
	private Vector3 explosionPos;

	public GameObject Spawner;
	public GameObject Bullet_prefab;
	private GameObject Bullet;

    /// <summary>
    /// Hidden during kill shots. GameControllerlevel1 reaches it through this component.
    /// </summary>
    public GameObject playButtons;

	public GameObject gameZoomImage;
	public Camera PlayerCamera;
	public GameObject SalesMan;
	public GameObject HealthBar;


	// Use this for initialization
	void Start () {			
		
		Reload = Constants.SniperGunReload;
		// Reload is copied from Constants, but this timer's 1 s duration is what limits the fire
		// rate.
		SniperFireTimer = CreateTimer( 1f );
		SniperFireTimer.StartTimer();
		
	}

	/// <summary>
	/// Set by a head shot. No code in this class sets it back to false.
	/// </summary>
	public bool check = false;

	// Update is called once per frame
	void Update () {


		if (check) {
			// MoveTowards stops at the target, so the bullet settles on hit.point without
			// overshooting.
			Bullet.transform.position = Vector3.MoveTowards (Bullet.transform.position, hit.point, Time.deltaTime * speed);
		}
		
	}

    IEnumerator ReloadGun()
    {
        // After 1 s of scaled time, cross-fades into the bolt animation. Under slow motion the
        // delay stretches.
        yield return new WaitForSeconds(1);
        animation.CrossFade(Anim.Bolt.name, 0.1f);
    }

	
	public void FireOneShot()
	{ 
		
        // The sound manager is found by name and driven by SendMessage method names.
        GameObject.Find("SoundManager").SendMessage("Play_SniperGun_Sound");
		
		StartCoroutine (PlayReloadSound());

		// Screen.width / 2 is integer division before the float conversion, so a width of 1921
		// gives 960.
		float halfScreenWidth = Screen.width / 2;
		float halfScreenHeight = Screen.height / 2;
		
		// The ray starts at the center of the screen. With no distance given, Physics.Raycast
		// checks the full length of the ray.
		Ray ray = PlayerCamera.ScreenPointToRay (new Vector3 (halfScreenWidth, halfScreenHeight, 0));
		
		Debug.DrawRay (ray.origin, ray.direction * 1000.0f, Color.yellow);
		
		//  if my raycast collide something
		if (Physics.Raycast (ray, out hit)) {
			
			
			if (hit.collider.tag == "EnemySoldierHead") {
				Debug.Log ("Bullet Fired");
				// Each lookup uses GetComponentInParent, so the head collider must sit under an
				// object carrying CivilFighterEnemyScript.
				if (Constants.isLevel5) {
					hit.collider.GetComponentInParent<CivilFighterEnemyScript>().level5hitCheck = false;
				}
				hit.collider.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed = true;
               
				// SuicideCheck decides which mover is halted: the iTween path normally, and hoMove
				// on levels that set the flag.
				if(!Constants.SuicideCheck)
				{
					iTween.Stop(hit.collider.GetComponentInParent<CivilFighterEnemyScript>().gameObject);
				}
				if(Constants.SuicideCheck)
				{
					hit.collider.GetComponentInParent<hoMove>().Stop();

				}

                Bullet = (GameObject)Instantiate(Bullet_prefab, this.Spawner.transform.position, this.Spawner.transform.rotation);

                // Slow motion starts here, and nothing in this branch resets it. The playButtons
                // and HealthBar are hidden for the bullet's flight.
                Time.timeScale = 0.3f;
                check = true;
                playButtons.SetActive(false);
				HealthBar.SetActive(false);


			}
			else if(Constants.isLevel6)
			{
				// Here any hit that is not an enemy head shot makes the soldier fire.
				// CivilianDeath follows after 1 s of scaled time and sets EndPointCheck 0.5 s
				// after that.
				GameObject.Find("EnemySoldier").GetComponent<Animation>().Play("Shot_Rifle");

				Invoke("CivilianDeath",1.0f);

			}
			
			if (hit.collider.tag == "targetHead") {
				Debug.Log("TestHead");
				// A targetHead collider looks up RagdollInstantiate on a parent, while targetBody
				// below expects it on the collider's own object.
				hit.collider.GetComponentInParent<RagdollInstantiate>().InstantiateRagdoll ();
			}
			
			if (hit.collider.tag == "targetBody") {
				Debug.Log("TestBody");
				hit.collider.GetComponent<RagdollInstantiate>().InstantiateRagdoll ();
			}
			
			// If the target has been hit... 
			if (hit.collider.tag == "EnemySoldierTowersHead") {
				
				
				explosionPos = hit.collider.gameObject.GetComponentInParent<EnemySoldierTowers>().gameObject.transform.position;
				
				
                GameObject splatter = (GameObject)Instantiate(BloodSplatter,hit.point,transform.rotation);
                Destroy(splatter, 0.3f);
				
				// Deplete the target's health.
				hit.collider.gameObject.GetComponentInParent<EnemySoldierTowers>().SoldierHealth -= Constants.PlayerBulletFactorSniperGun;				
			
					// The isDestroyed test means only the first shot that drops health to zero or
					// below starts the death.
					if(hit.collider.gameObject.GetComponentInParent<EnemySoldierTowers>().SoldierHealth <=0 && !hit.collider.gameObject.GetComponentInParent<EnemySoldierTowers>().isDestroyed)
					{
						hit.collider.gameObject.GetComponentInParent<EnemySoldierTowers>().isDestroyed = true;
						hit.collider.gameObject.GetComponentInParent<EnemySoldierTowers>().HitBullet = true;
						hit.collider.gameObject.GetComponentInParent<EnemySoldierTowers>().MoveCompleted = false;
						hit.collider.gameObject.GetComponentInParent<EnemySoldierTowers>().SendMessage("InitailaizeDeath");

						ZoomView.SetActive(false);

                        // Random.Range with integers excludes the upper bound, so this picks one of
                        // the three cameras: 0, 1 or 2.
                        int RandomCameraShotCheckIndex = Random.Range(0, 3);
                            // The three outcomes each switch on a different kill camera on the
                            // dying soldier.
                            if (RandomCameraShotCheckIndex == 0)
                            {
                                hit.collider.gameObject.GetComponentInParent<EnemySoldierTowers>().CivilFighterCamera.gameObject.SetActive(true);
                            }
                            else if (RandomCameraShotCheckIndex == 1)
                            {
                                hit.collider.gameObject.GetComponentInParent<EnemySoldierTowers>().CivilFighterCamera1.gameObject.SetActive(true);

                            }
                            else if(RandomCameraShotCheckIndex == 2)
                            {
                                hit.collider.gameObject.GetComponentInParent<EnemySoldierTowers>().CivilFighterCamera2.gameObject.SetActive(true);

                            }


                        // TimeReset waits 1 s of scaled time. At a scale of 0.3 that is about 3.3
                        // real seconds of slow motion.
                        Time.timeScale = 0.3f;
                        Constants.isGameSlow = true;
                        StartCoroutine(TimeReset());
						
						// The soldier object is destroyed after 1 s of scaled time, leaving the
						// kill camera time to show it.
						Destroy(hit.collider.gameObject.GetComponentInParent<EnemySoldierTowers>().gameObject, 1);
						
					}
			}
			
			// This is a new if, not part of the earlier chain. The else-if branches below follow
			// from this tag test.
			if (hit.collider.tag == "EnemySoldierTowers") {
				
                GameObject splatter = (GameObject)Instantiate(BloodSplatter, hit.point, transform.rotation);
                Destroy(splatter, 0.3f);
                
				Debug.Log ("In colliding Enemy Soldier Body M9");
				
				
			
				hit.collider.gameObject.GetComponentInParent<EnemySoldierTowers>().SoldierHealth -= Constants.PlayerBulletFactorSniperGun;								
				
				if(hit.collider.gameObject.GetComponentInParent<EnemySoldierTowers>().SoldierHealth <=0 && !hit.collider.gameObject.GetComponentInParent<EnemySoldierTowers>().isDestroyed)
				{
					hit.collider.gameObject.GetComponentInParent<EnemySoldierTowers>().isDestroyed = true;
					hit.collider.gameObject.GetComponentInParent<EnemySoldierTowers>().HitBullet = true;
					hit.collider.gameObject.GetComponentInParent<EnemySoldierTowers>().MoveCompleted = false;
					hit.collider.gameObject.GetComponentInParent<EnemySoldierTowers>().SendMessage("InitailaizeDeath");
					
					Destroy(hit.collider.gameObject.GetComponentInParent<EnemySoldierTowers>().gameObject, 5);
					
				}
				
				
			}
			
			else if (hit.collider.tag == "EnemySoldierBody") {


				// On level 8 a body shot sets EndPointCheck, which GameControllerlevel1 treats as
				// a loss.
				if(Constants.levelid == 8)
				{
					Constants.EndPointCheck = true;
				}

				else
				{
					playButtons.SetActive(false);
					HealthBar.SetActive(false);
					// The shot needs both CivilFighterEnemyScript and EnemySoldierScript on the
					// collider's parents. EnemySoldierScript plays the death animation.
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed = true;

					iTween.Stop(hit.collider.GetComponentInParent<CivilFighterEnemyScript>().gameObject);

					GameObject splatter = (GameObject)Instantiate(BloodSplatter, hit.point, transform.rotation);
					Destroy(splatter, 0.3f);
					
					Debug.Log("In colliding Enemy Soldier Body M9");

					if(Constants.SuicideCheck)
					{
						hit.collider.GetComponentInParent<hoMove>().Stop();
						
					}
						
						hit.collider.gameObject.GetComponentInParent<EnemySoldierScript>().playDeathAnim();

                        // Invoke uses scaled time, so the buttons return after 2.5 s at the
                        // current time scale.
                        Invoke("playButttonsActive", 2.5f);
				}
				
				
				
			}
			
			else if (hit.collider.tag == "Untagged") {
				
				// A shot into untagged geometry leaves two hole decals at the hit point, each
				// removed after 3 s.
				GameObject splatter = (GameObject)Instantiate(HolesPrefab, hit.point, transform.rotation);
                GameObject splatter1 = (GameObject)Instantiate(HolesPrefab1, hit.point, transform.rotation);
                Destroy(splatter, 3f);
                Destroy(splatter1, 3f);
			}
			
			
		}
	}
	
	public void Fire()
	{
		
		
		// On level 3 the civilian target starts running when the first shot is fired, if it still
		// exists.
		if(Constants.levelid == 3)
		{
			if(GameObject.Find("Civilian_MaleTarget"))
			{
				GameObject.Find("Civilian_MaleTarget").GetComponent<hoMove>().speed = 3;
				GameObject.Find("Civilian_MaleTarget").animation.Play("Run");
			}
		}

		if(Constants.levelid == 8)
		{
			if(GameObject.Find("EnemySoldier"))
			{
				GameObject.Find("EnemySoldier").GetComponent<hoMove>().speed = 1;
				GameObject.Find("EnemySoldier").animation.Play("Run");
			}
		}
		// Every press stuns the player's look for 5, and the enemy alerts below also run every
		// time, even when the timer blocks the shot.
		GameObject.Find("Player").GetComponent<MouseLooking>().Stun(5);
		// Every object tagged EnemySoldier must carry CivilFighterEnemyScript. isLevel5 chooses
		// which flag is raised: level5Check instead of isStartFiring.
		if(!Constants.isLevel5)
		{
			enemiesList = GameObject.FindGameObjectsWithTag("EnemySoldier");
			foreach(GameObject go in enemiesList)
			{
				if(!go.GetComponent<CivilFighterEnemyScript>().isStartFiring)
				{
					go.GetComponent<CivilFighterEnemyScript>().isStartFiring = true;
				}
			}
		}
		else
		{
			enemiesList = GameObject.FindGameObjectsWithTag("EnemySoldier");
			foreach(GameObject go in enemiesList)
			{
				if(!go.GetComponent<CivilFighterEnemyScript>().level5Check)
				{
					go.GetComponent<CivilFighterEnemyScript>().level5Check = true;
				}
			}
		}

        animation.CrossFade(Anim.Shoot.name, 0.1f); 
		
        // The shoot animation plays on every press, but the raycast and the bolt reload run only
        // when the timer allows.
        if (SniperFireTimer.Toggle())
        {
            FireOneShot();
             StartCoroutine(ReloadGun());
        }
	}
	
	private Timer CreateTimer( float delay_ )
	{
		GameObject go = ( GameObject )Instantiate( prefab_timer, Vector3.zero, Quaternion.identity );
		Timer t = go.GetComponent<Timer>();
		t.SetTimeDuration( delay_ );
		return t;
	}
	
	IEnumerator PlayZoomAnimation ()
	{
		yield return new WaitForSeconds(1.0f);
		
		zoomOut = false;
		
	}

	IEnumerator ResetItween()
	{
		yield return new WaitForSeconds(1);
		iTween.Resume ();
	}

	/// <summary>
	/// Ends the tower kill shot by restoring a time scale of 1, clearing isGameSlow so blood
	/// flashes return, and showing the zoom view again.
	/// </summary>
	IEnumerator TimeReset()
	{
		yield return new WaitForSeconds (1);
		Time.timeScale = 1;
        Constants.isGameSlow = false;
        ZoomView.SetActive(true);
	}

	/// <summary>
	/// Ragdolls the salesman, then raises EndPointCheck 0.5 s later through GameOver.
	/// </summary>
	private void CivilianDeath()
    {
			SalesMan.GetComponent<RagdollInstantiate>().InstantiateRagdoll();

			Invoke ("GameOver", 0.5f);


	}

	/// <summary>
	/// Only raises EndPointCheck. GameControllerlevel1's Update sees the flag and runs its own
	/// game-over steps.
	/// </summary>
	private void GameOver()
	{
		Constants.EndPointCheck = true;
	}
    private void playButttonsActive()
    {
        playButtons.SetActive(true);
    }

    IEnumerator PlayReloadSound()
    {
        yield return new WaitForSeconds(1);
        GameObject.Find("SoundManager").SendMessage("Play_Reload_Sound");
    }
}
