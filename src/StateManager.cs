/*
 * Generic state machine over an enum: Goto stores a pending state and the next Update makes it
 * current, restarting the frame counter _time and the seconds counter _second; Push and PopReturn
 * keep a return stack. The zero (default) value means nothing is pending, so Goto with it changes
 * nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// 概 要： StateManager<状態の列挙要素>で継承して状態の管理を行う
///     ：  trueが入っていない要素から順に、0から+1ずつ小さくなる
///     ：  (0,-1,-2,...)の順に増える
public class StateManager <StateType> where StateType : System.IConvertible
{
	double					_second;	//秒カウンタ
	long					_time;		//時間
	StateType				_current = default(StateType);
	StateType				_next = default(StateType);

	List<StateType>	_stack = new List<StateType>();
	
	//// インターフェイス ////
	public StateManager()
	{}
	
	//現在の状態を返す
	public StateType Current()
	{
		return( _current );
	}
	
	//次の状態を返す
	public StateType Next()
	{
		return( _next );
	}
	
	// ＜最初の要素[0]が指定してあれば、状態遷移の最初か調べる。=> falseが帰る＞
	public bool IsFirst()
	{
		// True on the Update that performed a transition, and before the first Update.
		return( _time==0 );
	}

	// 次の状態を指定 Doneはここからステートを探る
	public void Goto( StateType next )
	{
		_next	= next;
	}
	
	/// 更新する
	public StateType Update()
	{
		_second += Time.deltaTime;
		_time++;
		
		//次は指定番地がtrue
		//指定されていれば遷移する
		if( IsEqualState( _next, default(StateType) ) == false )
		{
			_current = _next;
			_next = default(StateType);
		
			//最初の状態でクリア
			_second = 0;
			_time = 0;
		}
		return( _current );
	}

	//状態遷移してからの、時間を返す
	public long GetTime()
	{
		return( _time );
	}
	
	//秒取得
	public double GetSecond()
	{
		return( _second );
	}
	
	/// 目標秒数わたったか調べる
	public bool GetSecondOver( float test_second )
	{
		return( test_second < _second );
	}
	
	/// 今状態が何パーセントか0から1で返す
	public float GetRateInDuration( float duration )
	{
		// E.g. _second 0.5 with duration 2 gives 0.25; anything above 1 is clamped to 1.
		var ret = (float)(_second/duration);
		if( ret>1f ) ret = 1f;
		return ret;
	}
	
	//// 遷移関係 ////
	
	/// 状態を積む
	public void Push( StateType it )
	{
		_stack.Add( it );
	}
	
	/// 戻る
	public void PopReturn()
	{
		// Pops the last pushed state into the pending slot; on an empty stack the index is -1 and
		// the list throws.
		var  index = _stack.Count-1;
		var state = _stack[index];
		_stack.RemoveAt( index );
		Goto( state );
	}


	///内部 ///
	bool IsEqualState(StateType state0, StateType state1)
	{
		return (int)(System.Object)state0 == (int)(System.Object)state1;
	}
}
