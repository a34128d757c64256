namespace Syrorex.Common
{
	/// <summary>
	/// BaseBehaviour whose per-frame work is driven by its owner: the owner calls Process and
	/// LateProcess (InGameMain, ItemManager, ShadowManager) and decides whether an object that is
	/// not operating is skipped.
	/// </summary>
	public abstract class BaseBehaviourManual : BaseBehaviour
	{
		public void Process()
		{
			DoProcess();
		}

		public void LateProcess()
		{
			DoLateProcess();
		}

		// virtual.
		protected virtual void DoProcess()
		{
		}

		protected virtual void DoLateProcess()
		{
		}
	}
}
