using UnityEngine;

/// <summary>
/// Civil-fighter enemy. Once alarmed it shoots the player every FireInterval seconds until it is
/// destroyed; the first frame it sees isDestroyed it counts the kill.
/// </summary>
public class CivilFighterEnemyScript : MonoBehaviour {

	public bool isDestroyed;
	// Set by the gun's Fire on other levels.
	public bool isStartFiring;
	// On level 5 the gun sets level5Check instead, and a head shot clears level5hitCheck.
	public bool level5Check;
	public bool level5hitCheck = true;

	public GameObject prefab_timer;
	public float FireInterval = 2f;
	Timer FireTimer;
	bool isKillCounted;

	void Start () {
		FireTimer = CreateTimer(FireInterval);
	}

	void Update () {
		if(isDestroyed)
		{
			if(!isKillCounted)
			{
				isKillCounted = true;
				Constants.NoOfEnemiesDestroyed++;
				EventBroadcaster.EnemySoldierDestroyed();
			}
			return;
		}

		bool isAlarmed = Constants.isLevel5 ? level5Check && level5hitCheck : isStartFiring;
		if(isAlarmed)
		{
			// The first shot comes one interval after the alarm.
			FireTimer.StartTimer();
			if(FireTimer.Toggle())
			{
				Constants.PlayerHealth -= Constants.SoldierBulletHitPlayerHealthFactor;
				EventBroadcaster.SoldierBulletCollidingPlayer();
			}
		}
	}

	private Timer CreateTimer(float delay_)
	{
		GameObject go = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
		Timer t = go.GetComponent<Timer>();
		t.SetTimeDuration(delay_);
		return t;
	}
}
