using UnityEngine;


public static class Utils
{
	private const float MIN_DURATION = 0.1f;

	/// <summary>
	/// 双方向ループ進行値を算出する。
	/// </summary>
	/// <param name="time0to1">時刻</param>
	/// <param name="duration">統合時間長（時刻0to1）</param>
	/// <returns>ループ進行値（-1to1）</returns>
	public static float CalcReverseLoopValue( float time0to1, float duration )
	{
		if (duration < MIN_DURATION) { duration = MIN_DURATION; }//時間軸の長さが0では割れないので
		// Equals time0to1 * 4 / duration. With duration 2: time 0.5 gives 1 (value 0), time 1
		// gives 2 (value 1), time 1.5 gives 3, folded to 1 (value 0).
		float duration01 = time0to1 *(2f/(duration/2f));
		if( duration01 > +2f ) { duration01 = 4f - duration01; }

		float reverseLoopValue = ( duration01 - 1f );

		return reverseLoopValue;
	}

	/// <summary>
	/// 双方向ループアニメを管理する時間を加算して返す。
	/// </summary>
	/// <param name="time"> 現在時刻 </param>
	/// <param name="duration"> 往復時間長 </param>
	/// <returns> 加算した時刻 </returns>
	public static float UpdateLoopTime( float time, float duration )
	{
		if (duration < MIN_DURATION) { duration = MIN_DURATION; }//時間軸の長さが0では割れないので

		time += Time.deltaTime;

		// Wraps into [0, duration) by repeated subtraction.
		for( ; time >= duration ; time -= duration ){}

		return time;
	}
}
