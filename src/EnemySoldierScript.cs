using UnityEngine;

/// <summary>
/// Animations of a civil-fighter enemy.
/// </summary>
public class EnemySoldierScript : MonoBehaviour {

	public void playDeathAnim()
	{
		animation.Play("Death");
	}
}
