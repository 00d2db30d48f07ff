using UnityEngine;

/// <summary>
/// Soldier on a tower in the level-5 scene. GunFireScriptSniper lowers SoldierHealth and, once it
/// reaches 0, sends InitailaizeDeath and shows one of the three kill cameras.
/// </summary>
public class EnemySoldierTowers : MonoBehaviour {

	public float SoldierHealth = 100f;
	public bool isDestroyed;
	public bool HitBullet;
	public bool MoveCompleted = true;

	public Camera CivilFighterCamera;
	public Camera CivilFighterCamera1;
	public Camera CivilFighterCamera2;

	/// <summary>
	/// Plays the death and counts the kill.
	/// </summary>
	void InitailaizeDeath()
	{
		animation.Play("Death");
		Constants.NoOfEnemiesDestroyed++;
		EventBroadcaster.EnemySoldierDestroyed();
	}
}
