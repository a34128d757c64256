using UnityEngine;

namespace Syrorex.Common
{
	/// <summary>
	/// A model that hands out the transform of one of its bones.
	/// </summary>
	public interface IBoneTm
	{
		Transform GetBoneTm(BONE_TYPE bone_type);
	}
}
