/*
 * Base for NPCs that forwards Unity's Awake, Start and Update, plus the public Reset, SetNpcAction
 * and SetOperation, to virtual Do* hooks for subclasses.
 */
using UnityEngine;
using System.Collections.Generic;

public class NpcBase : MonoBehaviour 
{
	// refs.
	protected Animation animationRef = null;

	// value.
	public NpcActionBase curAction = null;							// 액션.

	public Transform targetTm = null;

	// data.
	protected DataSpawnBase dataSpawnBase = null;

	public List<Renderer> listRenderer = new List<Renderer>();

	// property.
	public Transform TransformRef { get; protected set; }
	public bool IsOperation { get; protected set; }
	public DataSpawnBase SpawnData { get { return dataSpawnBase; } set { dataSpawnBase = value; } }

	void Awake()
	{
		// refs.
		TransformRef = this.transform;
		animationRef = GetComponent<Animation>();

		DoAwake ();

		// Child renderers are appended only after DoAwake returns, so DoAwake overrides do not see
		// them yet.
		listRenderer.AddRange (GetComponentsInChildren<Renderer> ());
	}

	void Start()
	{
		DoStart ();
	}

	public void Reset()
	{
		DoReset ();
	}

	void Update ()
	{
		DoUpdate ();
	}

	public void SetNpcAction(NPC_ACTION_TYPE npcActionType)
	{
		DoSetNpcAction (npcActionType);
	}

	public void SetOperation(bool isOperation)
	{
		// IsOperation is set before the hook runs, so the hook and any delayed callbacks it
		// schedules read the new value.
		this.IsOperation = isOperation;

		DoSetOperation (isOperation);
	}

	public void Forward(Vector3 forward)
	{
		TransformRef.forward = forward;
	}

	public void Move(Vector3 pos)
	{
		TransformRef.position = pos;
	}

	// virtual.
	protected virtual void DoAwake()
	{}

	protected virtual void DoStart()
	{}

	protected virtual void DoReset()
	{}

	protected virtual void DoUpdate()
	{}

	protected virtual void DoSetNpcAction(NPC_ACTION_TYPE npcActionType)
	{}

	protected virtual void DoSetOperation(bool isOperation)
	{}
}
