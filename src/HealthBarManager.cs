/*
 * Shrinks the player's health bar by one fixed step each time the soldier-bullet-hit event fires,
 * while the player is alive. Once the game is over, the handler hides this object instead of
 * shrinking the bar. Update snaps this object's own scale back to 1 whenever health equals its
 * total.
 */
using UnityEngine;

public class HealthBarManager : MonoBehaviour {

	private Renderer renderer;

	public GameObject HealthBar;
	ENEMY_TYPE enemyType;

	void Start () {
		renderer = gameObject.GetComponent<Renderer>();
	}

	void OnEnable()
	{
		EventBroadcaster.SoldierBulletCollidingPlayerEvent += ManageHealthBarSoldierBullet;
	}

	void OnDisable()
	{
		EventBroadcaster.SoldierBulletCollidingPlayerEvent -= ManageHealthBarSoldierBullet;
	}

	void OnDestroy()
	{
		Debug.Log("is gameover called");
	}

	void Update()
	{

		Debug.Log("isgame over " + Constants.isGameOver);

		// This resets the scale of this object, not the HealthBar field that ManageHealthBar
		// shrinks.
		if(Constants.PlayerHealth == Constants.playerTotalHealth)
		{
			gameObject.transform.localScale = new Vector3(1,1,1);
		}

	}
	
	private void ManageHealthBarSoldierBullet()
	{

		enemyType = ENEMY_TYPE.ENEMY_SOLDIER;
		ManageHealthBar();
	}
	
	
	
	
	public void ManageHealthBar()
	{

		float newWidth = 0.0f;
			// The step is the damage's share of total health. With 10 damage out of 100, each hit
			// removes 0.1, so ten hits take a bar of x scale 1 down to 0.
			newWidth = (Constants.SoldierBulletHitPlayerHealthFactor / Constants.playerTotalHealth);
		
		Debug.Log ("value of new width is" + newWidth);
		// Nothing here stops the x scale from going below zero if hits keep arriving before the
		// game ends.
		if (!Constants.isGameOver) {
			HealthBar.transform.localScale += new Vector3 (-newWidth, 0, 0);

		} else {
			gameObject.SetActive(false);
		}
	}
}
