/// <summary>
/// Kinds of enemy whose bullets hit the player.
/// </summary>
public enum ENEMY_TYPE {
	ENEMY_SOLDIER
}
