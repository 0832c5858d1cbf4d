/*
 * Tracks the first touch each frame and turns its movement into a drag vector that keeps drifting
 * with decaying inertia after the finger lifts. Update must run once per frame: it copies the
 * current position, phase and vector into the Befor fields, reads the new touch through GetPhase
 * and GetPosition, then derives vectorCurrent from the phase. Began, Stationary and Canceled stop
 * the vector at once. Callers read vectorCurrent, use IsMoving to see whether drift remains, and
 * may call ReverseVector to bounce it.
 */
using UnityEngine;


/// <summary>
/// クリックとタッチの入力をラップして、共通化したものを返す
/// InputのExtensionっぽいので ExtInput
/// </summary>
public class ExtInput
{
	private const float FLICK_SPEED_DOWN_RATE = 0.93f;
	private const float FLICK_SPEED_BASE_TIME_DELTA = 0.016666668f;//60F/second
	private const float FLICK_SPEED_BOUND_RATE = 0.1f;
	private const float FLICK_SPEED_STOP_THRESHOLD = 1f;

	public enum Phase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
		InValid,
	}

	public Vector2 positionCurrent = Vector2.zero;//座標
	public Vector2 positionBefor = Vector2.zero;//座標
	public Phase phaseCurrent = Phase.InValid;
	public Phase phaseBefor = Phase.InValid;
	public Vector2 vectorCurrent = Vector2.zero;//ベクトル。移動と慣性が連動してる
	public Vector2 vectorBefor = Vector2.zero;//vectorに慣性で移動させるため、その値を保存しておく用
	public Vector2 flickSpeed = Vector2.zero;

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

	public void Update()
	{
		//更新前に映してから、今回の値を取得していく
		positionBefor = positionCurrent;
		phaseBefor = phaseCurrent;
		vectorBefor = vectorCurrent;

		//今回の値を取得
		positionCurrent = GetPosition();
		phaseCurrent = GetPhase();


		switch( phaseCurrent ){
		case Phase.Moved:
		case Phase.Ended:
			// Vector2.zero doubles as the no-touch marker, so a delta is taken only when both
			// frames had a touch; otherwise the previous vector is kept.
			if (positionCurrent != Vector2.zero && positionBefor != Vector2.zero) {
				vectorCurrent = positionCurrent - positionBefor;
			}
			//flickSpeedは使ってない
			break;
		case Phase.InValid:
			if( vectorCurrent != Vector2.zero ){
				// materialの流れに速度が依存しないように修正したいが、流速で変更すると物理が狂ってしまったことがあったので、ここではしない
				int deltaCount = Mathf.RoundToInt(Time.deltaTime / FLICK_SPEED_BASE_TIME_DELTA);
				do {
					vectorCurrent *= FLICK_SPEED_DOWN_RATE;
					deltaCount--;
				} while (deltaCount > 0);
				if (vectorCurrent.magnitude < FLICK_SPEED_STOP_THRESHOLD) {
					vectorCurrent = Vector2.zero;
				}
			}
			break;
		default:
			vectorCurrent = Vector2.zero;
			break;
		}

	}

	public void ReverseVector()
	{
		// Flips and shrinks the drift, e.g. (20, 0) becomes (-2, 0).
		vectorCurrent *= -FLICK_SPEED_BOUND_RATE;
	}

	public bool IsMoving()
	{
		return vectorCurrent != Vector2.zero;
	}


	private Phase GetPhase()
	{
		Phase structPhase = Phase.InValid;

		if( Input.touchCount > 0 )
		{
			switch( Input.GetTouch( 0 ).phase )
			{
			case TouchPhase.Began:			structPhase = Phase.Began;		break;
			case TouchPhase.Moved:			structPhase = Phase.Moved;		break;
			case TouchPhase.Stationary:		structPhase = Phase.Stationary;	break;
			case TouchPhase.Ended:			structPhase = Phase.Ended;		break;
			case TouchPhase.Canceled:		structPhase = Phase.Canceled;	break;
			}
		}

		return structPhase;
	}

	Vector2 GetPosition()
	{
		if( Input.touchCount > 0 ) { return Input.GetTouch( 0 ).position; }

		return Vector2.zero;
	}
}
