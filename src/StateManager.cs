/*
 * Runs a frame-driven state machine: Goto queues a state, and the next Update applies it and
 * zeroes the frame and second counters, so IsFirst holds on the frame a state begins.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateManager<StateType> where StateType : System.IConvertible 
{
	private double _second = 0;
	private long   _time = 0;

	private StateType _current = default( StateType );
	private StateType _next    = default( StateType );

	private List<StateType> _stack = new List<StateType>();


	//現在状態取得
	public StateType Current ()
	{
		return _current;
	}

	//次の状態取得
	public StateType Next ()
	{
		return _next;
	}

	//初回フレームか
	public bool IsFirst ()
	{
		return ( _time == 0 );
	}

	//状態遷移
	public void Goto ( StateType next )
	{
		_next = next;
	}

	//状態更新
	public StateType Update ()
	{
		_second += Time.deltaTime;
		_time++;

		// The default value means nothing is queued, so a state equal to 0 can never be entered
		// through Goto; the cast in IsEqualState expects an int-backed value.
		if ( !IsEqualState( _next, default( StateType ) ) )
		{
			_current = _next;
			_next = default( StateType );

			_second = 0;
			_time = 0;
		}

		return _current;
	}

	//経過フレーム数取得
	public long GetTime ()
	{
		return _time;
	}

	//経過時間取得
	public double GetSecond ()
	{
		return _second;
	}

	public bool GetSecondOver( float test_second )
	{
		return ( test_second < _second );
	}

	public float GetRateInDuration (float duration)
	{
		float rate = (float)( _second / duration );
		if( rate > 1f ) { rate = 1f; }
		return rate;
	}

	//待避
	public void Push ( StateType it )
	{
		_stack.Add( it );
	}

	//保存状態に復帰
	public void PopReturn ()
	{
		// Throws when the stack is empty; the popped state takes effect on the next Update.
		int last = _stack.Count - 1;
		StateType popItem = _stack[last];
		_stack.RemoveAt( last );
		Goto( popItem );
	}

	private bool IsEqualState( StateType state0, StateType state1 )
	{
		return ( (int)(object)state0 == (int)(object)state1 );
	}
}
