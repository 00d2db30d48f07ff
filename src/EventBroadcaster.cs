/// <summary>
/// Game-wide events: an enemy soldier destroyed, and a soldier's bullet hitting the player.
/// </summary>
public static class EventBroadcaster {

	public delegate void GameEvent();

	public static event GameEvent EnemySoldierDestroyedEventMsg;
	public static event GameEvent SoldierBulletCollidingPlayerEvent;

	public static void EnemySoldierDestroyed()
	{
		if(EnemySoldierDestroyedEventMsg != null)
			EnemySoldierDestroyedEventMsg();
	}

	public static void SoldierBulletCollidingPlayer()
	{
		if(SoldierBulletCollidingPlayerEvent != null)
			SoldierBulletCollidingPlayerEvent();
	}
}
