using UnityEngine;

/// <summary>
/// Pref keys, tuning values and the flags and counters that the scripts share across scenes.
/// Health and its factors are float because HealthBarManager divides them.
/// </summary>
public static class Constants {

	public const string GAME_MUSIC = "GameMusic";
	public const string GAME_SOUNDS = "GameSounds";
	public const string PLAYER_PREF_LEVELS_UNLOCKED = "LevelsUnlocked";
	public const string RATE = "Rate";
	public const string GAME_PACKAGE_NAME = "com.example.sniper";

	// Chosen on level selection; GameControllerlevel1 sets up the level it names.
	public static int levelid = 1;
	public static int LevelCount;
	public static int TargetNoOfLevelEnemies;
	public static int NoOfEnemiesDestroyed;
	public static float targetTime;
	// Only the blood-screen check reads this, and it shows only above 0.5.
	public static float TimeForWave = 1f;

	public static float playerTotalHealth = 100f;
	public static float PlayerHealth = 100f;
	public static float SoldierBulletHitPlayerHealthFactor = 10f;
	public static float PlayerBulletFactorSniperGun = 100f;
	public static float SniperGunReload = 1f;

	public static bool isGameOver;
	public static bool isGamePaused;
	public static bool IsLevelCompleted;
	public static bool isGameSlow;
	public static bool isGameZoom;
	public static bool isinAnim;
	public static bool EndPointCheck;
	public static bool isLevel5;
	public static bool isLevel6;
	public static bool SuicideCheck;
}
