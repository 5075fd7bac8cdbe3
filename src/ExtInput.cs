/*
 * Tracks the first touch: each Update moves current position, phase and vector into the previous
 * fields, reads touch 0 again and sets the vector to the drag delta. After release the vector
 * keeps decaying as a flick until it falls under the stop threshold, and IsMoving reports it while
 * ReverseVector bounces it back. Call Update once per frame.
 */
using UnityEngine;


public class ExtInput
{
	public Vector2	positionCurrent = Vector2.zero;		// 現在位置
	public Vector2	positionBefor = Vector2.zero;		// 前回位置
	public Phase	phaseCurrent = Phase.InValid;		// 現在フェーズ
	public Phase	phaseBefor = Phase.InValid;			// 前回フェーズ
	public Vector2	vectorCurrent = Vector2.zero;		// 現在ベクトル
	public Vector2	vectorBefor = Vector2.zero;			// 前回ベクトル

	public Vector2 flickSpeed = Vector2.zero;		

	// フリック力の減少
	private const	float FLICK_SPEED_DOWN_RATE = 0.93f;
	// 標準デルタタイムと比較して検出されるフリックの減少地点
	private const	float FLICK_SPEED_BASE_TIME_DELTA = 0.016666668f;
	// ベクトルの逆転率
	private const	float FLICK_SPEED_BOUND_RATE = 0.1f;
	//フリック力が一定以下になったら停止
	private const	float FLICK_SPEED_STOP_THRESHOLD = 1f;


	public enum Phase 
	{
		Began,		// タッチ
		Moved,		// ドラグ
		Stationary,	// 放置
		Ended,		// 離した
		Canceled,	// (システムイベントなどでのタッチのキャンセル等)キャンセル
		InValid,	// 無効 == タッチしてない
	};

	public ExtInput()
	{}

	// 入力値をリセットする
	public void Reset()
	{
		positionCurrent = Vector2.zero;
		positionBefor = Vector2.zero;
		phaseCurrent = Phase.InValid;
		phaseBefor = Phase.InValid;
		vectorCurrent = Vector2.zero;
		vectorBefor = Vector2.zero;
		flickSpeed = Vector2.zero;
	}

	// 更新
	public void Update()
	{
		// 前回値のバックアップ
		positionBefor = positionCurrent;
		phaseBefor = phaseCurrent;
		vectorBefor = vectorCurrent;
	
		// 現在の入力状態の取得
		positionCurrent = GetPosition();
		phaseCurrent = GetPhase();
		switch( phaseCurrent )
		{
		case Phase.Moved:				// ドラグ 
		case Phase.Ended:				// 離したときの距離を最終ドラグ距離にする。
			// 有効かどうかの判定を行い、有効な場合のみ量を計算する
			if( positionCurrent != Vector2.zero &&
				positionBefor != Vector2.zero )
			{
				// A zero position stands for no touch, so a delta is taken only when both frames
				// had one; otherwise the previous vector is kept.
				vectorCurrent = positionCurrent - positionBefor;
			}
			break;
		case Phase.InValid:				// 無効 == 何も触れていないので、逐次ドラグ距離を減らす
			if( vectorCurrent != Vector2.zero )
			{
				// フレームレートによって、減少量を変化させる
				var delta_rate = Mathf.RoundToInt(Time.deltaTime/FLICK_SPEED_BASE_TIME_DELTA);
				do
				{
					vectorCurrent *= FLICK_SPEED_DOWN_RATE;
					--delta_rate;
				}
				while( delta_rate > 0);

				if(vectorCurrent.magnitude < FLICK_SPEED_STOP_THRESHOLD)
				{
					vectorCurrent = Vector2.zero;
				}
			}
			break;
		default:
			// Began, Stationary and Canceled stop any drag or flick at once.
			vectorCurrent = Vector2.zero;
			break;
		}
	}

	/// <summary>
	/// Reverses the vector and shrinks it to a tenth, e.g. (20, 0) becomes (-2, 0).
	/// </summary>
	public void ReverseVector()
	{
		//フリック方向を逆転させる
		vectorCurrent *= -FLICK_SPEED_BOUND_RATE;

	}


	public bool IsMoving()
	{
		return ( vectorCurrent != Vector2.zero );
	}

	// 現在の状態取得
	private Phase GetPhase()
	{
		// With no touch at all the result is InValid, which Update treats as the flick-decay
		// phase.
		Phase ret = Phase.InValid;
		if( Input.touchCount>0 )
		{
			switch( Input.GetTouch( 0 ).phase )		// マルチタッチに対応しても良いけど要件外
			{
			case TouchPhase.Began:		ret = Phase.Began;		break;
			case TouchPhase.Moved:		ret = Phase.Moved;		break;
			case TouchPhase.Stationary:	ret = Phase.Stationary;	break;
			case TouchPhase.Ended:		ret = Phase.Ended;		break;
			case TouchPhase.Canceled:	ret = Phase.Canceled;	break;
			}
		}
		return ret;
	}
	
	// 入力位置取得
	private Vector2 GetPosition()
	{
		if( Input.touchCount>0 )
		{
			return Input.GetTouch( 0 ).position;		// マルチタッチに対応しても良いけど要件外
		}
		return Vector2.zero;
	}
	
}
