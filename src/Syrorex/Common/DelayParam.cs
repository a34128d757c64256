using UnityEngine;

namespace Syrorex.Common
{
	/// <summary>
	/// Values handed to a delayed call's handler.
	/// </summary>
	public class DelayParam
	{
		public int int1;
		public Vector3 pos1;
	}
}
