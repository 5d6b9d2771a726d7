/*
 * Turns the local clock into milliseconds and measures elapsed days or minutes from a stored
 * millisecond stamp.
 */
using System;

public class DailyRewards {

	public static float getDaysFrom(long startTime){
		return (CurrentTimeMillis-startTime)/1000f/60f/60f/24f;
	}
	
	public static float getMinutesFrom(long startTime){
		return (CurrentTimeMillis-startTime)/1000f/60f;
	}

    public static long getCurrentMinutes(){
        return CurrentTimeMillis/1000/60; 
    }

    public static long CurrentTimeMillis {
        get{
            // Ticks count 100 ns units, so dividing by 10,000 gives milliseconds.
            return DateTime.Now.Ticks / 10000L;
        }
    }
}
