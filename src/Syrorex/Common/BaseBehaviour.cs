using UnityEngine;

namespace Syrorex.Common
{
	/// <summary>
	/// MonoBehaviour base whose Unity messages are forwarded to the Do* hooks, so subclasses
	/// override only the hooks. A behaviour starts operating; SetOperation turns it off and on.
	/// </summary>
	public abstract class BaseBehaviour : MonoBehaviour
	{
		// refs.
		protected Transform transformRef;
		protected Renderer rendererRef;

		// value.
		protected bool isOperation = true;

		// property.
		public Transform TransformRef { get { return transformRef; } }
		public bool IsOperation { get { return isOperation; } }

		void Awake()
		{
			transformRef = this.transform;
			rendererRef = GetComponent<Renderer>();

			DoAwake();
		}

		void Start()
		{
			DoStart();
		}

		void Update()
		{
			if (isOperation == false)
				return;

			DoUpdate();
		}

		void OnDestroy()
		{
			DoOnDestroy();
		}

		/// <summary>
		/// The flag is set before the hook runs, so the hook sees the new state.
		/// </summary>
		public void SetOperation(bool isOperation)
		{
			this.isOperation = isOperation;

			DoSetOperation(isOperation);
		}

		public void Reset()
		{
			DoReset();
		}

		// virtual.
		protected virtual void DoAwake()
		{
		}

		protected virtual void DoStart()
		{
		}

		protected virtual void DoUpdate()
		{
		}

		protected virtual void DoOnDestroy()
		{
		}

		protected virtual void DoReset()
		{
		}

		protected virtual void DoSetOperation(bool isOperation)
		{
		}
	}
}
