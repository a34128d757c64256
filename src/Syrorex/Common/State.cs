using UnityEngine;

namespace Syrorex.Common
{
	/// <summary>
	/// One state of a state machine kept by its owner: Init once, then Enter, Process every frame
	/// and Exit. The state is a serialized plain object, not a component; gameObject is the owner
	/// given to Init.
	/// </summary>
	[System.Serializable]
	public abstract class State
	{
		protected GameObject gameObject;

		private string state_type = string.Empty;

		public void Init(GameObject owner)
		{
			gameObject = owner;

			DoInit();
		}

		public void SetStateType(string type)
		{
			state_type = type;
		}

		public void Enter()
		{
			DoEnter();
		}

		public void Exit()
		{
			DoExit();
		}

		public void Process()
		{
			DoProcess();
		}

		// virtual.
		protected virtual void DoInit()
		{
		}

		protected virtual void DoEnter()
		{
		}

		protected virtual void DoExit()
		{
		}

		protected virtual void DoProcess()
		{
		}
	}
}
