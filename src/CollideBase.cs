/*
 * Base for collider components. Awake calls the subclass hook DoAwake before it caches the
 * transform in TransformRef, so TransformRef is still unset inside DoAwake. Start and SetOperation
 * only forward to their virtual hooks.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class CollideBase : MonoBehaviour
{
	public COLLIDE_TYPE collideType;

	public Transform TransformRef { get; protected set; }

	void Awake()
	{
		DoAwake();

		TransformRef = this.transform;
	}

	void Start()
	{
		DoStart();
	}

	public void SetOperation(bool isOperation)
	{
		DoSetOperation(isOperation);
	}

	protected virtual void DoAwake()
	{
	}

	protected virtual void DoStart()
	{
	}

	protected virtual void DoSetOperation(bool isOperation)
	{
	}
}
