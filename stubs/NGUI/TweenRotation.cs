// Stand-in for NGUI's TweenRotation: turns its object (local rotation) from the Euler angles `from` to `to`.
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from = Vector3.zero;
	public Vector3 to = Vector3.zero;

	protected override void OnUpdate(float factor)
	{
		Vector3 angles = Vector3.Lerp(from, to, factor);
		transform.localRotation = Quaternion.Euler(angles.x, angles.y, angles.z);
	}
}
