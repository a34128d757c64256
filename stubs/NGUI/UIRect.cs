// Stand-in for NGUI's UIRect, the base of widgets and panels: the cached object and transform, and the
// alpha that TweenAlpha drives.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public GameObject cachedGameObject
	{
		get { return gameObject; }
	}

	public Transform cachedTransform
	{
		get { return transform; }
	}

	public abstract float alpha { get; set; }
}
