/*
 * Pooled effect: BeginMove makes it fly forward while its FlameTracerMove children scatter, and
 * after four seconds EndMove stops them and returns it to the "FlameTracerPool" pool.
 */
using UnityEngine;
using Dravinix;

public class FlameTracer : MonoBehaviour {
	public FlameTracerMove[] flameTracerMoves;
	float maxSpeed = 160;
	float speed;
	Transform myTransform;
	bool isMove;
	public UnitActionBase unitAction;
	public Camp camp;
	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(isMove)
		{
			// Eases speed from 160 toward 50; at 60 fps the first frame gives about 160 - 110 ×
			// 0.017 ≈ 158.
			speed = Mathf.Lerp(speed, 50f, Time.deltaTime);
			myTransform.Translate(Vector3.forward * speed * Time.deltaTime);
		}
	}

	public void BeginMove(UnitActionBase unitAction)
	{
		this.unitAction = unitAction;
		camp = unitAction.UnitManager.Camp;
        isMove = true;
        speed = maxSpeed;
		foreach(FlameTracerMove ftMove in flameTracerMoves)
		{
			ftMove.BeginMove();
		}
		Invoke ("EndMove", 4f);
	}

	public void EndMove()
	{
		foreach(FlameTracerMove ftMove in flameTracerMoves)
		{
			ftMove.EndMove();
		}
		MonoSingleton<PoolManager>.inst.Pools["FlameTracerPool"].Unspawn(gameObject);
        isMove = false; 
	}
}
