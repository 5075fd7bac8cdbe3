/*
 * Loop-timing helpers: UpdateLoopTime wraps time into [0, duration) and CalcReverseLoopValue turns
 * such a time into a -1 to 1 to -1 triangle wave.
 */
using UnityEngine;

public static class Utils
{
	//指定した設定時間(duration)に対して、
	//-1 - 1 - -1と値を返す
	//
	// time0to1... 現在の時間
	// duration...-1 に戻るまでの時間
	
	const float MIN_DURATION = 0.1f;
	
	public static float CalcReverseLoopValue( float time0to1, float duration )
	{
		if( duration < MIN_DURATION ) duration=MIN_DURATION;

		// E.g. duration 2: time 0.5 gives 0, time 1 gives 1, time 1.5 gives 0.
		var time_ret = time0to1 * (4.0f/duration);
		if( time_ret>2.0f ) time_ret = 4.0f-time_ret;
		time_ret -= 1;

		return time_ret;
	}
	
	public static float UpdateLoopTime( float time, float duration)
	{
		// The minimum keeps the while loop from running forever on a zero or negative duration.
		if( duration < MIN_DURATION ) duration=MIN_DURATION;
		
		time += Time.deltaTime;
		
		while( time >= duration ) time-=duration;
		
		return time;
	}
}
