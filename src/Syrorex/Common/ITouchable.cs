namespace Syrorex.Common
{
	/// <summary>
	/// A state that takes taps from its owner.
	/// </summary>
	public interface ITouchable
	{
		void TouchEvent(int touchID);
	}
}
