using UnityEngine;

/// <summary>
/// Stopwatch on Time.timeSinceLevelLoad, where elapsed = now - start - paused_seconds. Example:
/// started at 5, paused from 10 to 13, read at 20 gives 20 - 5 - 3 = 12.
/// </summary>
public class Timer : MonoBehaviour
{
	public bool isStarted;
	public bool isPaused = false;

	double start = -1d;
	double startTime = -1d;	// The amount This tweener started counting from.
	double seconds = -1d;

	double start_paused_seconds = -1d;	// The last known count while paused.
	// Sum of time while paused.
	double paused_seconds = -1d;

	/// <summary>
	/// Clears the pause totals and restarts from the current level time, but leaves the timer
	/// stopped. seconds keeps its last value.
	/// </summary>
	public void reset(){
		isStarted = false;
		start_paused_seconds = 0;	// The last known count while paused.
		// Sum of time while paused.
		paused_seconds = 0;
		isPaused = false;

		start = Time.timeSinceLevelLoad;	// Store when Timer was started.
		startTime = 0L;	// The amount This tweener started counting from.

	}

	public void Stop(){
		reset ();
		isPaused = false;
		isStarted = false;
	}

	public void StartTimer(){
		// A second call while running is ignored, so the count is not restarted.
		if(isStarted)
			return;
		
		reset ();
		startTime = 0L;	// The amount This tweener started counting from.
		start = Time.timeSinceLevelLoad;	// Store when Timer was started.
		isStarted = true;
		isPaused = false;
	}

	/// <summary>
	/// Calling pause again before resume makes the pause count from the later call.
	/// </summary>
	public void pause(){
		start_paused_seconds = Time.timeSinceLevelLoad;	// Store when Timer was paused.
		isPaused = true;
	}

	public void resume(){
		isPaused = false;
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}

	private float timeDelay;	// Delay this tweener begins counting from.
	public void SetTimeDuration(float t){
		timeDelay = t;
	}

	/// <summary>
	/// Moving start later shortens the elapsed time. A start beyond the current time resets the
	/// timer.
	/// </summary>
	public void Increment(float t){

		start += t;
		if (start > Time.timeSinceLevelLoad) // If start happened after current game time
			reset();	// Reset the Timer.
	}

	public void Decrement(float t){
		start -= t;
		if (start < 0) // If start moved before level load
			reset();	// Reset the Timer.
	}

	public int GetElapsedTime(){	// Return the integer value of the seconds count.
		// While paused or stopped, the last computed value is returned. This is -1 until the first
		// running read.
		if (isPaused  || !isStarted)
			return (int)seconds;	// Value repeated here for clarity.

		seconds = (Time.timeSinceLevelLoad - start)-paused_seconds;	// Seconds has passed since creation.

		return (int)seconds; // In seconds.
	}

	public float GetElapsedSeconds(){	// Return the float value of the seconds count.
		if (isPaused  || !isStarted)
			return (float)seconds;	// Value repeated here for clarity.

		seconds = (Time.timeSinceLevelLoad - start)-paused_seconds;	// Seconds has passed since creation.

		return (float)seconds;	// In seconds.
	}

	/// <summary>
	/// True once per timeDelay, measured from the last true result. With timeDelay 2 it fires past
	/// 2 s, then past 4 s. With 0 it fires on every running call.
	/// </summary>
	public bool Toggle()
	{
		if (isPaused  || !isStarted)
			return false;	// Value repeated here for clarity.

		seconds = (Time.timeSinceLevelLoad - start)-paused_seconds;	// Seconds has passed since creation.

		if (seconds - startTime >= timeDelay)
		{
			startTime = seconds;
			return true;
		}
		else
		{
			return false;
		}
	}
}
